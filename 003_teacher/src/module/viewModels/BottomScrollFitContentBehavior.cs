/*
 * Sizes a CollectionView to fit its children: the height grows to the tallest measured child, and
 * the width grows to the summed child widths until that sum exceeds the page width, after which
 * the control is set to fill. Children already realized at attach time are found by reflection,
 * and later ones arrive through ChildAdded and ChildRemoved. Each tracked child's SizeChanged runs
 * ChildSize, which does the height step and then the width step. Once m_fixInWideState latches,
 * only the height step keeps running, even across ForceUpdate. Errors are reported through
 * ApiManager.ReportError on the dispatcher.
 */
namespace Teacher.module.viewModels;

using Teacher.module.extensions;
using Teacher.module.services;

using Microsoft.Maui.Controls;
using System.Reflection;

public class BottomScrollFitContentBehavior : BaseBehavior<CollectionView>
{
    /// <summary>
    /// Views whose SizeChanged is hooked to ChildSize; kept so DoDetach can unhook them and the
    /// width step can sum them.
    /// </summary>
    private List<View> m_items = new List<View>();
    /// <summary>
    /// Last width written to WidthRequest; starting at -1 means any positive sum counts as growth,
    /// and it becomes -1 again in the too-wide case.
    /// </summary>
    private int m_widthRequest = -1;
    /// <summary>
    /// Set to true when content is wider than the page or the width step throws; after that
    /// ChildSize returns before the width step, and nothing in this class sets it back.
    /// </summary>
    private bool m_fixInWideState = false;
    
    protected override void DoAttach(CollectionView? bindable)
    {
        base.DoAttach(bindable);

        if (bindable != null)
        {
            // Проходим по всем элементам списка, сохраняем их и подписываемся на изменение размера
            PropertyInfo? childViewsProperty = typeof(Element).GetProperty("LogicalChildrenInternal", BindingFlags.NonPublic | BindingFlags.Instance);

            if (childViewsProperty != null)
            {
                var o2 = childViewsProperty.GetValue(bindable) as System.Collections.IList;
                if (o2 != null)
                {
                    foreach (var item in o2)
                    {
                        if (item is View v)
                        {
                            m_items.Add(v);
                            v.SizeChanged += ChildSize;
                        }
                    }
                }
            }
        }

        // Later children come through these events; ChildsAdded compares Ids, so a view already
        // taken from the reflected list is not hooked twice.
        bindable.ChildAdded += ChildsAdded;
        bindable.ChildRemoved += ChildsRemoved;
    }

    protected override void DoDetach(CollectionView? bindable)
    {
        base.DoDetach(bindable);

        if (bindable != null)
        {
            bindable.ChildAdded -= ChildsAdded;
            bindable.ChildRemoved -= ChildsRemoved;
        }

        // Unhooks every tracked view, including those found by reflection, and clears the list so
        // a later DoAttach starts from an empty list.
        foreach (View v in m_items)
        {
            if (v != null)
            {
                v.SizeChanged -= ChildSize;
            }
        }

        m_items.Clear();
    }

    private void ChildsAdded(object? sender, ElementEventArgs e)
    {
        var element = e.Element;
        var view = element as View;

        // The Id check keeps one SizeChanged subscription per view.
        if (view != null && !m_items.Exists(x => x.Id == view.Id))
        {
            view.SizeChanged += ChildSize;
            m_items.Add(view);
        }
    }

    private void ChildsRemoved(object? sender, ElementEventArgs e)
    {
        var element = e.Element;
        var view = element as View;

        if (view != null)
        {
            view.SizeChanged -= ChildSize;
            m_items.Remove(view);
        }
    }

    /// <summary>
    /// Rebuilds tracking by detaching and reattaching, then runs ChildSize with a null sender, so
    /// the height step is skipped and only the width is recomputed; it does not clear
    /// m_fixInWideState.
    /// </summary>
    public void ForceUpdate()
    {
        CollectionView? control = GetControl();
        if (control != null)
        {
            DoDetach(control);
            DoAttach(control);
            ChildSize(null, EventArgs.Empty);
        }
    }

    private void ChildSize(object? sender, EventArgs e)
    {
        CollectionView? control = GetControl();
        if (control == null)
        {
            return;
        }

        try
        {
            var callbackView = sender as View;
            if (callbackView != null)
            {
                // Asks for the child's unconstrained height. Example: a child measuring 87.4
                // against HeightRequest -1 sets HeightRequest to 88 (truncated, plus one); a later
                // child measuring 60 leaves 88 in place, so the height never shrinks here.
                double heightRequest = callbackView.Measure(double.PositiveInfinity, double.PositiveInfinity).Height;
                if (heightRequest > 0 && heightRequest > control.HeightRequest)
                {
                    control.HeightRequest = (int)heightRequest + 1;
                }
            }
        }
        catch (Exception ex)
        {
            // The report is posted to the dispatcher and the width step still runs afterwards.
            Dispatcher.Dispatch(() =>
            {
                ApiManager.ReportError?.Invoke("BottomScrollFitContentBehavior 1: " + ex.ToString(), ex);
            });
        }

        if (m_fixInWideState)
        {
            return;
        }

        try // Фиксим ширину
        {
            var totalWidth = 0.0;
            
            if (Microsoft.Maui.Devices.DeviceInfo.Platform == Microsoft.Maui.Devices.DevicePlatform.Android)
            {
                // On Android every tracked view's width is added.
                m_items.ForEach(x => totalWidth += x.Measure(double.PositiveInfinity, double.PositiveInfinity).Width); // На Android так считается точно верно. На Windows - с ошибкой
            }
            else
            {
                // Elsewhere, views sharing a BindingContext are counted once, and views whose
                // BindingContext is a ContentPage are skipped; header and footer widths are added
                // when they are Views.
                List<object> calculated = new List<object>();
                m_items.ForEach(x =>
                {
                    if (!calculated.Contains(x.BindingContext) && !(x.BindingContext is ContentPage))
                    {
                        calculated.Add(x.BindingContext);
                        totalWidth += x.Measure(double.PositiveInfinity, double.PositiveInfinity).Width;
                    }
                });

                if (control.Footer != null)
                {
                    var footer = control.Footer as View;
                    if (footer != null)
                    {
                        totalWidth += footer.Measure(double.PositiveInfinity, double.PositiveInfinity).Width;
                    }
                }

                if (control.Header != null)
                {
                    var header = control.Header as View;
                    if (header != null)
                    {
                        totalWidth += header.Measure(double.PositiveInfinity, double.PositiveInfinity).Width;
                    }
                }
            }

            // A zero sum leaves the width untouched.
            if (totalWidth > 0)
            {
                var pageWidth = UIExtensions.GetPageWidth();
                // A sum wider than the page becomes -1, which marks the too-wide case below.
                if (totalWidth > pageWidth)
                    totalWidth = -1;
                
                // Example with page width 400: a sum of 250 against -1 sets WidthRequest 250; a
                // later 230 leaves 250; a sum of 450 becomes -1, switches to Fill, latches the
                // flag and writes WidthRequest -1.
                if (totalWidth > m_widthRequest || totalWidth < 0)
                {
                    m_widthRequest = (int)totalWidth;
                    if (totalWidth < 0)
                    {
                        // Слишком узко, ставим HorisontalOptions = Fill

                        m_fixInWideState = true;
                        control.HorizontalOptions = LayoutOptions.Fill;
                    }
                    if (control.WidthRequest != m_widthRequest)
                    {
                        control.WidthRequest = m_widthRequest;
                    }
                }
            }
        }
        catch(Exception ex)
        {
            // On failure the width is reset to -1 on the dispatcher and the flag latches, so later
            // calls only adjust the height.
            m_fixInWideState = true;
            this.Dispatcher.Dispatch(() =>
            {
                control.WidthRequest = -1;
                ApiManager.ReportError?.Invoke("BottomScrollFitContentBehavior 2: " + ex.ToString(), ex);
            });
        }
    }
}
