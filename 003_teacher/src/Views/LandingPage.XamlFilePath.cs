using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using teacher.module.Views;
using teacher.models;
using Acr.UserDialogs;
using System.Net.Http;
using FFImageLoading.Forms;
using teacher.models.http;
using Xamarin.Forms.PinchZoomImage;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;
using teacher.Views.style;
using Plugin.StoreReview;
using Newtonsoft.Json.Linq;
using Xamarin.CommunityToolkit.Effects;
using DeviceInfo = Plugin.DeviceInfo.CrossDeviceInfo;

namespace teacher.Views
{
    [XamlFilePath("local\\LandingPage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingPage : BaseLandingPage
    {
    }
}
