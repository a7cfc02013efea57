/*
 * Provides a reusable MAUI behavior base that keeps its element only through a weak reference and
 * runs the subclass hooks DoAttach and DoDetach while that element has a platform handler.
 * HandlerChanged events attach or detach as the handler appears or goes away, and an app restore
 * from deep background detaches and clears the attached flag. Every hook call goes through
 * SafeAttach or SafeDetach, which report exceptions through ApiManager.ReportError and then set
 * the flag anyway.
 */
namespace Teacher.module.viewModels;

public class BaseBehavior<T> : Microsoft.Maui.Controls.Behavior<T> where T : Microsoft.Maui.Controls.VisualElement
{
    private bool _attached;
    protected System.WeakReference<T>? _weakControl;

    protected T? GetControl()
    {
        if (_weakControl != null && _weakControl.TryGetTarget(out T? answer) && answer != null)
        {
            return answer;
        }
        return null;
    }

    protected override void OnAttachedTo(T bindable)
    {
        base.OnAttachedTo(bindable);

        App.onAppRestoredFromDeepBackground += HandleAppRestoredFromDeepBackground;

        // Releases any element still tracked from an earlier attach before tracking the new one,
        // so the instance listens to one element's HandlerChanged at a time.
        Cleanup(GetControl());

        bindable.HandlerChanged += HandleHandlerChanged;

        _weakControl = new System.WeakReference<T>(bindable);

        // When the handler already exists, no HandlerChanged may follow, so the hook must run now.
        if (bindable.Handler != null)
        {
            SafeAttach(bindable);
        }
    }

    private void HandleAppRestoredFromDeepBackground()
    {
        T? control = GetControl();

        if (control != null)
        {
            SafeDetach(control);
        }

        // Cleared even if the element was collected, so the next HandlerChanged with a handler
        // runs DoAttach again.
        _attached = false;
    }

    private void HandleHandlerChanged(object? sender, System.EventArgs e)
    {
        if (sender is T bindable)
        {
            if (bindable.Handler != null)
            {
                if (!_attached)
                    SafeAttach(bindable);
            }
            else
            {
                if (_attached)
                    SafeDetach(bindable);
            }
        }
    }

    protected override void OnDetachingFrom(T bindable)
    {
        Cleanup(bindable);

        App.onAppRestoredFromDeepBackground -= HandleAppRestoredFromDeepBackground;

        base.OnDetachingFrom(bindable);
    }

    private void Cleanup(T? bindable)
    {
        if (bindable != null)
        {
            if (_attached)
            {
                SafeDetach(bindable);
            }

            bindable.HandlerChanged -= HandleHandlerChanged;
        }

        _weakControl = null;
    }

    private void SafeAttach(T control)
    {
        if (_attached)
        {
            // Detaches whatever element the weak reference still holds before DoAttach runs, so
            // hooks are not left attached twice.
            T? existingControl = GetControl();

            if (existingControl != null)
            {
                SafeDetach(existingControl);
            }
        }

        try
        {
            DoAttach(control);
        }
        catch (System.Exception ex)
        {
            Teacher.module.services.ApiManager.ReportError?.Invoke(ex.Message, ex);
        }
        finally
        {
            // Set even when DoAttach throws, so a failed attach still leads to a DoDetach later.
            _attached = true;
        }
    }

    private void SafeDetach(T control)
    {
        try
        {
            DoDetach(control);
        }
        catch (System.Exception ex)
        {
            Teacher.module.services.ApiManager.ReportError?.Invoke(ex.Message, ex);
        }
        finally
        {
            _attached = false;
        }
    }

    /// <summary>
    /// Override point for subscribing to the element; base does nothing.
    /// </summary>
    protected virtual void DoAttach(T bindable)
    {

    }

    protected virtual void DoDetach(T bindable)
    {

    }
}
