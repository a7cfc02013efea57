using System.Net.Http;
using System.Text.Json;
using Teacher.module.core;
using Teacher.module.core.dialogShield;
using Teacher.module.views;
using Teacher.module.views.components;
using Teacher.module.viewModels;
using Microsoft.Maui.Controls.Xaml;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LandingPage : BaseLandingPage
{
}
