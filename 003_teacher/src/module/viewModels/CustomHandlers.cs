using Microsoft.Maui.Controls.Handlers.Items;
using Microsoft.Maui.Handlers;

namespace Teacher.module.viewModels
{
    // The handlers MauiProgram registers for the app's list, carousel and web views: MAUI's own
    // handlers, with nothing platform-specific in this build.

    public class EveryCollectionViewHandler : CollectionViewHandler
    {
    }

    public class CustomCollectionViewHandler : CollectionViewHandler
    {
    }

    public class CustomCarouselViewHandler : CarouselViewHandler
    {
    }

    public class CustomWebViewHandler : WebViewHandler
    {
    }
}
