// Stand-in for CommunityToolkit.Maui (not served here): only the members this app calls.
// The app builder set-up and the popups: a popup is shown as a modal page that holds it.
using CommunityToolkit.Maui.Core.Primitives;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Shapes;

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder, Action<Options>? options = null)
        {
            options?.Invoke(new Options());
            return builder;
        }
    }

    public class Options
    {
        internal static DefaultPopupSettings? PopupDefaults { get; private set; }
        internal static DefaultPopupOptionsSettings? PopupOptionsDefaults { get; private set; }

        public void SetPopupDefaults(DefaultPopupSettings settings) => PopupDefaults = settings;

        public void SetPopupOptionsDefaults(DefaultPopupOptionsSettings settings) => PopupOptionsDefaults = settings;
    }

    /// <summary>What a new Popup starts with.</summary>
    public class DefaultPopupSettings
    {
        public bool CanBeDismissedByTappingOutsideOfPopup { get; set; } = true;
        public Color? BackgroundColor { get; set; }
        public LayoutOptions HorizontalOptions { get; set; } = LayoutOptions.Center;
        public LayoutOptions VerticalOptions { get; set; } = LayoutOptions.Center;
        public Thickness Margin { get; set; }
        public Thickness Padding { get; set; }
    }

    /// <summary>The options a popup is shown with when the caller gives none.</summary>
    public class DefaultPopupOptionsSettings : IPopupOptions
    {
        public bool CanBeDismissedByTappingOutsideOfPopup { get; set; } = true;
        public Color? PageOverlayColor { get; set; }
        public Shadow? Shadow { get; set; }
        public Shape? Shape { get; set; }
    }

    public interface IPopupOptions
    {
        bool CanBeDismissedByTappingOutsideOfPopup { get; }
        Color? PageOverlayColor { get; }
        Shadow? Shadow { get; }
        Shape? Shape { get; }
    }

    /// <summary>Options for one ShowPopupAsync call; its BindingContext, if set, becomes the popup page's.</summary>
    public class PopupOptions : BindableObject, IPopupOptions
    {
        public bool CanBeDismissedByTappingOutsideOfPopup { get; set; } = true;
        public Color? PageOverlayColor { get; set; }
        public Shadow? Shadow { get; set; }
        public Shape? Shape { get; set; }
    }

    public interface IPopupResult
    {
        bool WasDismissedByTappingOutsideOfPopup { get; }
    }
}

namespace CommunityToolkit.Maui.Core.Primitives
{
    public record PopupResult(bool WasDismissedByTappingOutsideOfPopup) : IPopupResult;
}

namespace CommunityToolkit.Maui.Views
{
    public class Popup : ContentView
    {
        internal PopupPage? Page { get; set; }

        public Popup()
        {
            if (Options.PopupDefaults is { } d)
            {
                if (d.BackgroundColor != null)
                    BackgroundColor = d.BackgroundColor;
                HorizontalOptions = d.HorizontalOptions;
                VerticalOptions = d.VerticalOptions;
                Margin = d.Margin;
                Padding = d.Padding;
            }
        }

        public event EventHandler? Opened;
        public event EventHandler? Closed;

        internal void RaiseOpened() => Opened?.Invoke(this, EventArgs.Empty);

        /// <summary>Pops the page that shows this popup; does nothing if it is not shown.</summary>
        public Task CloseAsync(CancellationToken token = default) => Page?.CloseAsync(false, token) ?? Task.CompletedTask;

        internal void RaiseClosed() => Closed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>The modal page that shows a popup over the page beneath it.</summary>
    public class PopupPage : ContentPage
    {
        private readonly INavigation m_navigation;
        private readonly IPopupOptions? m_options;
        internal readonly TaskCompletionSource<IPopupResult> Result = new();
        private bool m_closing;

        internal PopupPage(INavigation navigation, View popup, IPopupOptions? options)
        {
            m_navigation = navigation;
            m_options = options;
            Popup = popup;
            Content = popup;
            BackgroundColor = options?.PageOverlayColor ?? Colors.Transparent;
            if (options is BindableObject { BindingContext: { } context })
                BindingContext = context;
            if (options?.Shadow != null)
                popup.Shadow = options.Shadow;
            if (popup is Popup p)
                p.Page = this;
        }

        public View Popup { get; }

        internal async Task CloseAsync(bool dismissedByTappingOutside, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();
            if (m_closing)
                return;
            m_closing = true;
            // Only the top modal page can be popped: under another one, it closes once it is on top.
            while (m_navigation.ModalStack.Contains(this) && m_navigation.ModalStack[^1] != this)
                await Task.Delay(50, token);
            if (m_navigation.ModalStack.Contains(this))
                await m_navigation.PopModalAsync(false);
            if (Popup is Popup p)
            {
                p.Page = null;
                p.RaiseClosed();
            }
            Result.TrySetResult(new PopupResult(dismissedByTappingOutside));
        }

        /// <summary>Back closes the popup where tapping outside may, and is swallowed otherwise.</summary>
        protected override bool OnBackButtonPressed()
        {
            if (m_options?.CanBeDismissedByTappingOutsideOfPopup == true)
                _ = CloseAsync(true, default);
            return true;
        }
    }
}

namespace CommunityToolkit.Maui.Extensions
{
    public static class PopupExtensions
    {
        /// <summary>Shows <paramref name="view"/> in a modal PopupPage; completes when the popup closes.</summary>
        public static async Task<IPopupResult> ShowPopupAsync(this INavigation navigation, View view, IPopupOptions? options = null, CancellationToken token = default)
        {
            var page = new PopupPage(navigation, view, options ?? Options.PopupOptionsDefaults);
            await navigation.PushModalAsync(page, false);
            (view as Popup)?.RaiseOpened();
            return await page.Result.Task.WaitAsync(token);
        }

        public static Task<IPopupResult> ShowPopupAsync(this Page page, View view, IPopupOptions? options = null, CancellationToken token = default)
            => page.Navigation.ShowPopupAsync(view, options, token);
    }
}
