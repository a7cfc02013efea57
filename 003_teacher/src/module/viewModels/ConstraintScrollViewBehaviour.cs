/*
 * Sizes an attached ScrollView to its content along the axes that constraintWidth and
 * constraintHeight switch on. Short content gets a centred box without a scroll bar, and long
 * content fills the parent's free space and scrolls. Recalculate runs once through the dispatcher
 * after attaching, and again on every main display change while the behaviour stays attached. If
 * measuring or layout throws, the view is reset to automatic sizing and the error goes to
 * ApiManager.ReportError when that handler is set.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System;
using Teacher.module.services;

namespace Teacher.module.viewModels
{
    public class ConstraintScrollViewBehaviour : BaseBehavior<ScrollView>
    {
        public bool constraintWidth { get; set; }
        public bool constraintHeight { get; set; }

        protected override void DoAttach(ScrollView bindable)
        {
            base.DoAttach(bindable);
            // The display event is static, so DoDetach must remove this handler or the behaviour
            // stays referenced after its view is gone.
            DeviceDisplay.MainDisplayInfoChanged += HandleMainDisplayChanged;
            // The first measurement is queued on the dispatcher rather than run inside the attach
            // call.
            Dispatcher.DispatchAsync(async () => 
            {
                Recalculate();
            });
        }
        protected override void DoDetach(ScrollView bindable)
        {
            base.DoDetach(bindable);
            DeviceDisplay.MainDisplayInfoChanged -= HandleMainDisplayChanged;
        }

        private void HandleMainDisplayChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            if (GetControl() == null)
            {
                return;
            }

            Dispatcher.Dispatch(() =>
            {
                Recalculate();
            });
        }

        private void Recalculate()
        {
            // Stops without changes when the control, its content or a View parent is missing,
            // because the free space is taken from the parent's size.
            var scrollView = GetControl();
            if (scrollView == null)
            {
                return;
            }

            var content = scrollView.Content;
            if (content == null)
            {
                return;
            }

            View parent = scrollView.Parent as View;
            if (parent == null)
            {
                return;
            }

            try
            {
                Size size = content.Measure(double.PositiveInfinity, double.PositiveInfinity);

                if (constraintHeight)
                {
                    // Height is truncated to whole units before the margins are added. For
                    // example, content 300.7 high with margins 10 and 10 gives 320; with a
                    // 600-high parent and scroll margins of 20 and 20 the free space is 560, so
                    // the view gets HeightRequest 320 and is centred.
                    double contentHeight = (int)size.Height + content.Margin.Top + content.Margin.Bottom;
                    double freeSpaceHeight = parent.Height - scrollView.Margin.Top - scrollView.Margin.Bottom;
                    if (contentHeight < freeSpaceHeight)
                    {
                        scrollView.HeightRequest = contentHeight;
                        scrollView.VerticalOptions = LayoutOptions.Center;
                        scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
                    }
                    else
                    {
                        scrollView.HeightRequest = freeSpaceHeight;
                        scrollView.VerticalOptions = LayoutOptions.Fill;
                        scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Default;
                    }
                }

                if (constraintWidth)
                {
                    // Width is not truncated; otherwise it uses the same comparison as height.
                    double contentWidth = size.Width + content.Margin.Left + content.Margin.Right;
                    double freeSpaceWidth = parent.Width - scrollView.Margin.Left - scrollView.Margin.Right;
                    if (contentWidth < freeSpaceWidth)
                    {
                        scrollView.WidthRequest = contentWidth;
                        scrollView.HorizontalOptions = LayoutOptions.Center;
                        scrollView.HorizontalScrollBarVisibility = ScrollBarVisibility.Never;
                    }
                    else
                    {
                        scrollView.WidthRequest = freeSpaceWidth;
                        scrollView.HorizontalOptions = LayoutOptions.Fill;
                        scrollView.HorizontalScrollBarVisibility = ScrollBarVisibility.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Dispatch(() =>
                {
                    // A request of -1 clears the fixed size, so the scroll view falls back to
                    // normal layout on both axes.
                    scrollView.HeightRequest = -1;
                    scrollView.VerticalOptions = LayoutOptions.Fill;
                    scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Default;
                    scrollView.WidthRequest = -1;
                    scrollView.HorizontalOptions = LayoutOptions.Fill;
                    scrollView.HorizontalScrollBarVisibility = ScrollBarVisibility.Default;

                    ApiManager.ReportError?.Invoke("ConstraintScrollViewBehaviour: " + ex.ToString(), ex);
                });
            }
        }
    }
}
