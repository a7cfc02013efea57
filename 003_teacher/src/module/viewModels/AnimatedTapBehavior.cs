namespace Teacher.module.viewModels;

/// <summary>
/// Makes a view tappable with press feedback: while pressed the view (or Retarget) is scaled to
/// PressedScale and faded to PressedOpacity, on release it is restored and Tapped is raised with
/// the view as sender. A TapGestureRecognizer added to the view reports a tap as a press and a
/// release; the Android touch listener (CustomTouchListener) reports them one by one.
/// </summary>
public class AnimatedTapBehavior : BaseBehavior<View>
{
    public static readonly BindableProperty IsEnabledProperty =
        BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(AnimatedTapBehavior), true);

    public bool IsEnabled
    {
        get => (bool)GetValue(IsEnabledProperty);
        set => SetValue(IsEnabledProperty, value);
    }

    public double PressedScale { get; set; } = 1;
    public double PressedOpacity { get; set; } = 1;

    /// <summary>
    /// Lengths in ms of the press and the release animation; 0 switches the state at once.
    /// </summary>
    public uint DurationFrom { get; set; } = 100;
    public uint DurationTo { get; set; } = 100;

    /// <summary>
    /// The element that shows the press instead of the view the behavior is attached to.
    /// </summary>
    public VisualElement Retarget { get; set; }

    public event EventHandler Tapped;

    TapGestureRecognizer m_tapRecognizer;
    bool m_touchTapped;

    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);

        // Behaviors do not inherit the binding context; bindings such as IsEnabled read the view's.
        BindingContext = bindable.BindingContext;
        bindable.BindingContextChanged += HandleBindingContextChanged;

        m_tapRecognizer = new TapGestureRecognizer { Command = new Command(HandleTap) };
        bindable.GestureRecognizers.Add(m_tapRecognizer);
    }

    protected override void OnDetachingFrom(View bindable)
    {
        bindable.BindingContextChanged -= HandleBindingContextChanged;
        if (m_tapRecognizer != null)
        {
            bindable.GestureRecognizers.Remove(m_tapRecognizer);
            m_tapRecognizer = null;
        }

        base.OnDetachingFrom(bindable);
    }

    private void HandleBindingContextChanged(object sender, EventArgs e)
    {
        BindingContext = ((BindableObject)sender).BindingContext;
    }

    private void HandleTap()
    {
        // A tap the touch listener has already reported (finger down, then up) is not raised twice.
        if (m_touchTapped)
        {
            m_touchTapped = false;
            return;
        }

        Press();
        Release();
    }

    /// <summary>
    /// tapped true: the finger went down, the press is shown; false: it was lifted on the view,
    /// the view is restored and Tapped is raised.
    /// </summary>
    public void OnAndroidTapped(bool tapped)
    {
        if (tapped)
        {
            Press();
            return;
        }

        m_touchTapped = true;
        Release();
    }

    /// <summary>
    /// The finger left the view or the gesture was taken over: the view is restored, no tap.
    /// </summary>
    public async void OnAndroidCancel()
    {
        await AnimateTo(false, DurationTo);
    }

    private async void Press()
    {
        if (IsEnabled)
            await AnimateTo(true, DurationFrom);
    }

    private async void Release()
    {
        if (!IsEnabled)
            return;

        await AnimateTo(false, DurationTo);
        Tapped?.Invoke(GetControl(), EventArgs.Empty);
    }

    private async Task AnimateTo(bool pressed, uint length)
    {
        VisualElement target = Retarget ?? GetControl();
        if (target == null)
            return;

        // Only what the behavior presses is touched, so the view's other bound values stay.
        // Animations run on the view's platform handler; without one the state is set directly.
        bool animate = length > 0 && target.Handler != null;
        var steps = new List<Task>();
        if (PressedScale != 1)
        {
            double scale = pressed ? PressedScale : 1;
            if (animate)
                steps.Add(target.ScaleToAsync(scale, length));
            else
                target.Scale = scale;
        }
        if (PressedOpacity != 1)
        {
            double opacity = pressed ? PressedOpacity : 1;
            if (animate)
                steps.Add(target.FadeToAsync(opacity, length));
            else
                target.Opacity = opacity;
        }
        await Task.WhenAll(steps);
    }
}
