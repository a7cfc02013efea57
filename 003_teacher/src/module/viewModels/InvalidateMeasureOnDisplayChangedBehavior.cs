/*
 * Subscribes to main-display changes while the behavior is attached and asks the attached element
 * to measure itself again after each change. The handler on the static DeviceDisplay event is
 * added in DoAttach and must be removed in DoDetach, or the event keeps this behavior reachable.
 */
namespace Teacher.module.viewModels;

public class InvalidateMeasureOnDisplayChangedBehavior : BaseBehavior<VisualElement>
{
    protected override void DoAttach(VisualElement bindable)
    {
        base.DoAttach(bindable);

        DeviceDisplay.MainDisplayInfoChanged += HandleMainDisplayInfoChanged;
    }

    protected override void DoDetach(VisualElement bindable)
    {
        base.DoDetach(bindable);

        DeviceDisplay.MainDisplayInfoChanged -= HandleMainDisplayInfoChanged;
    }

    void HandleMainDisplayInfoChanged(object sender, DisplayInfoChangedEventArgs e)
    {
        // Dispatching runs the work on the UI thread; GetControl can return null, for example
        // after detach, so the call is null-conditional.
        Dispatcher.Dispatch(async () =>
        {
            // On Android, the new measurements are not available until the next frame
            await Task.Yield();

            var control = GetControl();
            control?.InvalidateMeasure();
        });
    }
}
