using teacher.module.ViewModels;
using teacher.module.Models.AdverseManagement.GetAdverseManagement;
using teacher.module.CommonMethods;
using Xamarin.CommunityToolkit.Helpers;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using teacher.module.NavigationPages;
using Plugin.DeviceInfo;
using teacher.module.Managers;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using System.Net.Http;
using teacher.module.Cells;
using teacher.module.Models.AdverseManagement.PostAdverseManagement;
using Newtonsoft.Json.Serialization;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarathonCategorySelectorPage : BaseContentPage
    {
    }
}
