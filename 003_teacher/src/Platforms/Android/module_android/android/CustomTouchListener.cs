/*
 * Forwards Android touch events on a view to an AnimatedTapBehavior as press, release or cancel
 * calls. The behavior is held weakly, and once it has been collected the listener returns false
 * and leaves the touch unhandled. A flag reset on each Down lets at most one release or cancel
 * follow each press: sliding outside the view cancels, and any later Up or Cancel is ignored.
 */
using Android.Views;

using Teacher.module.viewModels;

namespace Teacher.Platforms.Android.module_android.android;
#region CustomTouchListener
public class CustomTouchListener : Java.Lang.Object, global::Android.Views.View.IOnTouchListener
{
    /// <summary>
    /// Weak, so this listener does not keep the behavior alive.
    /// </summary>
    private readonly WeakReference<AnimatedTapBehavior> m_weakBehaviour;
    /// <summary>
    /// True once the current gesture has ended with a release or cancel.
    /// </summary>
    private bool isCanceled;

    public CustomTouchListener(AnimatedTapBehavior behaviour)
    {
        this.m_weakBehaviour = new WeakReference<AnimatedTapBehavior>(behaviour);
    }

    public bool OnTouch(global::Android.Views.View? v, MotionEvent? e)
    {
        var behaviour = this.m_weakBehaviour != null && this.m_weakBehaviour.TryGetTarget(out var @object) ? @object : null;
        if (behaviour == null || v == null)
        {
            return false;
        }

        switch (e.Action)
        {
            case MotionEventActions.Down:
                this.isCanceled = false;
                behaviour.OnAndroidTapped(tapped: true);
                break;
            case MotionEventActions.Move:
                if (!this.isCanceled)
                {
                    float x = e.GetX();
                    float y = e.GetY();
                    // Coordinates are view-local, so on a 100x50 view x=100 or y=-1 counts as
                    // outside.
                    if (x < 0 || x >= v.Width || y < 0 || y >= v.Height)
                    {
                        this.isCanceled = true;
                        behaviour.OnAndroidCancel();
                    }
                }
                break;
            case MotionEventActions.Up:
                if (!this.isCanceled)
                {
                    this.isCanceled = true;
                    behaviour.OnAndroidTapped(tapped: false);
                }
                break;
            case MotionEventActions.Cancel:
                if (!this.isCanceled)
                {
                    this.isCanceled = true;
                    behaviour.OnAndroidCancel();
                }
                break;
            default:
                break;
        }

        // Consuming the event keeps Android sending this gesture's later Move and Up events here.
        return true;
    }
}
#endregion
