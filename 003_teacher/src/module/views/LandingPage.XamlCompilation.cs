using System.Net.Http;
using System.Text.Json;
using Teacher.module.views;
using Teacher.module.viewModels;
using Microsoft.Maui.Controls.Xaml;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LandingPage : BaseLandingPage
{
}
