using CommunityToolkit.Maui;
using Microcharts.Maui;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using Newtonsoft.Json;
using Teacher.module;
using Teacher.module.viewModels;

namespace Teacher
{
    /// <summary>
    /// Builds the single MauiApp for the Android host; the Picker focus rule, popup defaults, chart
    /// setup, fonts and custom handlers are all configured here before Build.
    /// </summary>
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();

            // Mapper entries are global, so every Picker in the app gets this; with Focusable off,
            // a tap opens the picker without first moving keyboard focus to it.
            PickerHandler.Mapper.AppendToMapping("DisableFocus", (handler, view) =>
            {
#if ANDROID
                if (view is Picker)
                {
                    handler.PlatformView.Focusable = false;
                }
#endif
            });

            builder
            .UseMauiApp<App>()
            .UseMauiCommunityToolkit(options =>
            {
                // Both popup defaults set tapping outside to false, so a popup closes only through
                // its own code.
                options.SetPopupDefaults(new DefaultPopupSettings { CanBeDismissedByTappingOutsideOfPopup = false, BackgroundColor = Colors.Transparent, HorizontalOptions = LayoutOptions.Fill, VerticalOptions = LayoutOptions.Fill, Margin = new Thickness(0), Padding = new Thickness(0) });
                options.SetPopupOptionsDefaults(new DefaultPopupOptionsSettings() { CanBeDismissedByTappingOutsideOfPopup = false, PageOverlayColor = Colors.Transparent, Shadow = null, Shape = null });
            })
                .UseMicrocharts()
            .ConfigureFonts(fonts => {
                // Pages must use these aliases, not the file names.
                fonts.AddFont("OpenSans-Regular.ttf", "mainfontRegular");
                fonts.AddFont("OpenSans-Bold.ttf", "mainfontBold");
            });

            builder.ConfigureMauiHandlers(handlers =>
            {
                // Replaces the handler for every plain CollectionView in the app.
                handlers.AddHandler<CollectionView, EveryCollectionViewHandler>();
                handlers.AddHandler<CustomCollectionView, CustomCollectionViewHandler>();
                handlers.AddHandler<CustomCarouselView, CustomCarouselViewHandler>();
                handlers.AddHandler<CustomWebView, CustomWebViewHandler>();
            });

            return builder.Build();
        }
    }
}
