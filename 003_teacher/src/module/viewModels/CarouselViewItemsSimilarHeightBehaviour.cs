/*
 * Gives every cell of a CarouselView the same height and width and sets side peek insets so
 * neighbouring cells show. Child size changes, display changes and ForceResize all go through
 * RequestRecalculate, which debounces so only the last request in a burst runs Recalculate.
 * Recalculate runs on the dispatcher: cell width is 80% of the page, capped by the first item's
 * MaximumWidthRequest, and every tracked child is measured at that width. All children are then
 * set to the largest height, and the carousel to that height plus its vertical margins.
 * Overlapping runs are skipped through m_isRecalculating.
 */
namespace Teacher.module.viewModels;

using Teacher.module.extensions;

using System.Reflection;

public class CarouselViewItemsSimilarHeightBehaviour : BaseBehavior<CarouselView>
{
    private List<View> m_items = new List<View>();
    /// <summary>
    /// Guards replacement of m_recalculateCts, since requests can come from several event sources.
    /// </summary>
    private readonly object m_recalculateLock = new();

    protected override void OnAttachedTo(BindableObject bindable)
    {
        base.OnAttachedTo(bindable);
        
        if (bindable is CarouselView carousel)
        {
            // Проходим по всем дочерним элементам CarouselView и сохраняем их
            PropertyInfo? childViewsProperty = typeof(Element).GetProperty("LogicalChildrenInternal", BindingFlags.NonPublic | BindingFlags.Instance);
            if (childViewsProperty != null)
            {
                // Children found here are stored but not hooked to SizeChanged; only those
                // arriving through ChildAdded trigger a recalculation on resize.
                var o2 = childViewsProperty.GetValue(carousel) as System.Collections.IList;
                if (o2 != null)
                {
                    foreach (var item in o2)
                    {
                        if (item is View v)
                        {
                            m_items.Add(v);
                        }
                    }
                }
            }
        }
        
        FixIOS();
    }

    [Obsolete("Костыль для магазина, на iOS плохо считается высота - DescriptionItem обрезаются")]
    private void FixIOS()
    {

    }

    // Подписка на добавление и удаление дочерних элементов и на изменение экрана
    protected override void DoAttach(CarouselView? bindable)
    {
        base.DoAttach(bindable);
        bindable.ChildAdded += ChildsAdded;
        bindable.ChildRemoved += ChildsRemoved;
        // This is a static event, so the behavior stays referenced until DoDetach removes the
        // handler.
        DeviceDisplay.MainDisplayInfoChanged += HandleMainDisplayChanged;
    }

    // Отписка от добавления и удаления дочерних элементов и от изменения экрана
    protected override void DoDetach(CarouselView? bindable)
    {
        base.DoDetach(bindable);

        if (bindable != null)
        {
            bindable.ChildAdded -= ChildsAdded;
            bindable.ChildRemoved -= ChildsRemoved;
        }

        foreach (View v in m_items)
        {
            if (v != null)
            {
                v.SizeChanged -= ChildSize;
            }
        }

        m_items.Clear();
        DeviceDisplay.MainDisplayInfoChanged -= HandleMainDisplayChanged;
    }

    private void HandleMainDisplayChanged(object? sender, DisplayInfoChangedEventArgs e)
    {
        RequestRecalculate(100); // Обработчик изменения ориентации
    }

    private void ChildsAdded(object? sender, ElementEventArgs e)
    {
        var element = e.Element;
        var view = element as View;

        // The Id check keeps one subscription per view.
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

    private System.Threading.CancellationTokenSource? m_recalculateCts;
    private bool m_isRecalculating = false;

    private void ChildSize(object? sender, EventArgs e)
    {
        if (sender is not View)
        {
            return;
        }

        RequestRecalculate(100); // Дебаунс 100 мс
    }

    public void ForceResize() // Пересчитывает размер дочерних CarouselCell
    {
        RequestRecalculate(100); // Дебаунс 100 мс
    }

    /// <summary>
    /// Each call cancels the pending request and starts a new delayed task. Example: three size
    /// changes 30 ms apart cancel the first two, and Recalculate runs once, 100 ms after the third.
    /// The cancelled Delay throws TaskCanceledException, which is caught and ignored.
    /// </summary>
    public void RequestRecalculate(int delayMs = 100)
    {
        System.Threading.CancellationToken token;
        
        lock (m_recalculateLock)
        {
            m_recalculateCts?.Cancel();
            m_recalculateCts = new System.Threading.CancellationTokenSource();
            token = m_recalculateCts.Token;

            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(delayMs, token);
                    // Covers a cancellation that arrives just after the delay finishes.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }

                    await Recalculate();
                }
                catch (TaskCanceledException)
                {
                }
            });
        }
    }

    private async Task Recalculate()
    {
        // A request arriving while a run is in progress is dropped, not queued.
        if (m_isRecalculating)
        {
            return;
        }
        
        try
        {
            m_isRecalculating = true;
            
            await Dispatcher.DispatchAsync(() =>
            {
                if (m_items == null || m_items.Count == 0)
                {
                    return;
                }
            
                var control = GetControl();
                if (control == null)
                {
                    return;
                }
            
                // Считаем наиболее нормальной шириной ячейки CarouselView 80% от ширины страницы, но не больше MaximumWidthRequest, если задано.
                var childViewWidth = (m_items.First().MaximumWidthRequest > 0)
                    ? Math.Min(m_items.First().MaximumWidthRequest,
                        0.8f * UIExtensions.GetPageWidth())
                    : 0.8f * UIExtensions.GetPageWidth();
            
                // Each side gets half the leftover page width, but no more than half a cell: page
                // 500 and cell 400 give 50; cell 350 gives 75.
                var peekAreaInsets = new Thickness(Math.Min(childViewWidth * 0.5, (UIExtensions.GetPageWidth() - childViewWidth) * 0.5));
                peekAreaInsets.Top = 0.0;
                peekAreaInsets.Bottom = 0.0;
                if (peekAreaInsets != control.PeekAreaInsets)
                {
                    var position = control.Position;
                    control.PeekAreaInsets = peekAreaInsets; // Это меняет позицию на 1, не знаю почему, меняем обратно.
                    if (control.Position != position) // Это программно меняет позицию на 1, не знаю почему, меняем обратно.
                    {
                        this.Dispatcher.Dispatch(() => control.ScrollTo(position, -1, ScrollToPosition.Center, false));
                    }
                }

                double maxHeight = -1.0;

                m_items.ForEach(x =>
                {
                    // Clears the previous forced height so Measure reports the natural height and
                    // cells can shrink as well as grow.
                    x.MinimumHeightRequest = 0.0;
                    x.HeightRequest = -1.0;

                    maxHeight = Math.Max(maxHeight, x.Measure(childViewWidth, double.PositiveInfinity).Height);
                });

                m_items.ForEach(x =>
                {
                    x.HeightRequest = maxHeight;
                    x.MinimumHeightRequest = maxHeight;
                    x.WidthRequest = childViewWidth;
                });
            
                // Example: tallest cell 300 with margins of 10 top and 20 bottom gives a
                // HeightRequest of 330.
                double controlHeightRequest = maxHeight + control.Margin.Top + control.Margin.Bottom;
                if (controlHeightRequest != control.HeightRequest)
                {
                    control.HeightRequest = controlHeightRequest;
                }
            });
        }
        catch (Exception)
        {
        }
        finally
        {
            m_isRecalculating = false;
        }
    }
}
