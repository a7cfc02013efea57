using teacher.ViewModels;
using teacher.Views.material;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class LandingPage : teacher.module.Views.BaseLandingPage
	{
	}
}
