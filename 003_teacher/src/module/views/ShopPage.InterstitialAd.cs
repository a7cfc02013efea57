/*
 * Part of the shop popup page. It builds the page's compiled XAML view and, from a private method,
 * creates an interstitial ad loader bound to this page. Both steps discard any exception they
 * raise.
 */
using Microcharts;
using Microsoft.Maui.Controls.Xaml;
using MauiYandexAds;
using MauiYandexAds.Core;
using MauiYandexAds.Core.AdsType;
using MauiYandexAds.Core.AdsType.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SharpCompress.Readers.Rar;
using System.Runtime;
using System.Runtime.CompilerServices;
using Teacher.module.models;
using Teacher.module.users;
using static System.Runtime.InteropServices.JavaScript.JSType;
using static AndroidX.Concurrent.Futures.CallbackToFutureAdapter;

namespace Teacher.module.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShopPage : BasePopup, INavigationHandler
    {
        public ShopPage()
        {
            try
            {
                // If building the XAML view throws, the error is dropped and construction still
                // completes.
                InitializeComponent();
            }
            catch { }
        }

        void AddQuyNaVkMaliBurDa()
        {
            try
            {
                // The loader gets this page, and the new instance is not stored here.
                new InterstitialAdLoader(this);
            }
            catch { }
        }
    }
}
