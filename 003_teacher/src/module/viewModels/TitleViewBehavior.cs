namespace Teacher.module.viewModels;

/// <summary>
/// Centres a title label on a title bar that has a row of buttons on one side: the label gets a
/// left margin as wide as the buttons, and is shown (it starts with opacity 0) once they are
/// measured.
/// </summary>
public class TitleViewBehavior : BaseBehavior<View>
{
    public View ButtonsLayout
    {
        get => m_weakButtonsLayout != null && m_weakButtonsLayout.TryGetTarget(out var t) ? t : null;
        // Held weakly so the behaviour does not keep the buttons alive.
        set => m_weakButtonsLayout = value != null ? new WeakReference<View>(value) : null;
    }

    private WeakReference<View> m_weakButtonsLayout;

    protected override void DoAttach(View bindable)
    {
        base.DoAttach(bindable);
        if (ButtonsLayout != null)
        {
            ButtonsLayout.SizeChanged += HandleButtonsSizeChanged;
        }
        UpdateLayout();
    }

    protected override void DoDetach(View bindable)
    {
        base.DoDetach(bindable);
        if (ButtonsLayout != null)
        {
            ButtonsLayout.SizeChanged -= HandleButtonsSizeChanged;
        }
    }

    private void HandleButtonsSizeChanged(object sender, EventArgs e)
    {
        UpdateLayout();
    }

    private void UpdateLayout()
    {
        var control = GetControl();
        // A negative width means the buttons are not laid out yet.
        if (control == null || ButtonsLayout == null || ButtonsLayout.Width < 0)
        {
            return;
        }
        control.Margin = new Thickness(ButtonsLayout.Width, 0, 0, 0);
        control.Opacity = 1;
    }
}
