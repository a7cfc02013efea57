using teacher.module.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamPage : BaseContentPage
    {

    }
}
