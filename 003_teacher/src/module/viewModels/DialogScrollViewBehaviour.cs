/*
 * Fits an attached ScrollView to its content inside a dialog. Content that fits the page gets an
 * exact height with no scrolling, taller content lets the view fill and scroll, and content wider
 * than the page has its width request narrowed. It recalculates synchronously on attach and again
 * on each main display change until it is detached. Page size comes from
 * UIExtensions.GetPageHeight and GetPageWidth, and a negative height is treated as unknown.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System;
using Teacher.module.extensions;
using Teacher.module.services;

namespace Teacher.module.viewModels
{
    public class DialogScrollViewBehaviour : BaseBehavior<ScrollView>
    {
        protected override void DoAttach(ScrollView bindable)
        {
            base.DoAttach(bindable);
            // The event is static, so DoDetach must remove this handler again or the event keeps
            // this behaviour alive.
            DeviceDisplay.MainDisplayInfoChanged += HandleMainDisplayChanged;
            Recalculate(bindable.Content);
        }
        protected override void DoDetach(ScrollView bindable)
        {
            base.DoDetach(bindable);
            DeviceDisplay.MainDisplayInfoChanged -= HandleMainDisplayChanged;
        }

        private void HandleMainDisplayChanged(object sender, DisplayInfoChangedEventArgs e)
        {
            var scrollView = GetControl();
            if (scrollView != null)
            {
                Recalculate(scrollView.Content);
            }
        }

        private void Recalculate(View content)
        {
            if (content == null)
            {
                return;
            }

            var scrollView = GetControl();
            if (scrollView == null)
            {
                return;
            }

            try
            {
                Size size = content.Measure(double.PositiveInfinity, double.PositiveInfinity);
                double contentHeight = size.Height;
                if (contentHeight > 0.0)
                {
                    // если растягиваем окно с ScrollView на все, то ставим максимально возможное значение расположения экрана
                    double pageHeight = UIExtensions.GetPageHeight();
                    // Content taller than the page, or an unknown page height, lets the view size
                    // itself and scroll.
                    if (contentHeight > pageHeight || pageHeight < 0.0)
                    {
                        scrollView.HeightRequest = -1;
                        scrollView.VerticalOptions = LayoutOptions.Fill;
                        scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Default;
                    }
                    else
                    {
                        // Otherwise the view is exactly as tall as the content; for example,
                        // content 300 high on an 800-high page gives HeightRequest 300 with no
                        // scroll bar.
                        scrollView.HeightRequest = contentHeight;
                        scrollView.VerticalOptions = LayoutOptions.Start;
                        scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
                    }
                }
                else
                {
                    var height = UIExtensions.GetPageHeight();
                    if (height > 0.0)
                    {
                        // Content measured at zero height gets a placeholder height of at most
                        // 450, so an 800-high page gives 450 and a 300-high page gives 300. The
                        // value is written only when it differs from the current request.
                        var minHeight = Math.Min(height, 450);
                        if (contentHeight <= 0.0 && scrollView.HeightRequest != minHeight)
                        {
                            scrollView.HeightRequest = minHeight;
                            scrollView.VerticalOptions = LayoutOptions.Start;
                            scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Never;
                        }
                    }
                    else
                    {
                        scrollView.HeightRequest = -1;
                        scrollView.VerticalOptions = LayoutOptions.Fill;
                        scrollView.VerticalScrollBarVisibility = ScrollBarVisibility.Default;
                    }
                }

                double contentWidth = size.Width;
                var width = UIExtensions.GetPageWidth();
                // Only content wider than a known page width is narrowed. For example, a page 400
                // wide with content 520 wide and margins of 16 and 16 gives a WidthRequest of 368.
                // The check compares widths without margins, and the new value is written only
                // when it differs.
                if (width > 0.0 && contentWidth > width)
                {
                    var w = width - (content.Margin.Left + content.Margin.Right);
                    if (content.WidthRequest != w)
                    {
                        content.WidthRequest = w;
                    }
                }
            }
            catch (Exception ex)
            {
                Dispatcher.Dispatch(() =>
                {
                    // Only the vertical settings are reset here; any width request set earlier
                    // stays in place.
                    scrollView.HeightRequest = -1;
                    scrollView.VerticalOptions = LayoutOptions.Fill;

                    ApiManager.ReportError?.Invoke("DialogScrollViewBehaviour: " + ex.ToString(), ex);
                });
            }
        }
    }
}
