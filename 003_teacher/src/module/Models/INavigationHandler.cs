namespace Teacher.module.models
{
    /// <summary>
    /// A page or popup that wants to know when it enters (OnPushed) or leaves (OnPopped) the
    /// navigation; MainPage.StartNavigationHandlersLoop calls these.
    /// </summary>
    public interface INavigationHandler
    {
        void OnPushed();
        void OnPopped();
    }
}
