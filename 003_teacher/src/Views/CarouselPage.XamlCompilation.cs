using Xamarin.Forms.Xaml;
using teacher.module.Views;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarouselPage : BaseContentPage
    {
    }
}
