/*
 * Gives this compiled-XAML page a constructor that builds its markup-defined layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using teacher.module.Views;


namespace teacher.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExamSelectorPage : BaseContentPage
    {
        
        /// <summary>
        /// InitializeComponent creates the XAML-declared controls, so they exist only after it
        /// runs.
        /// </summary>
        public ExamSelectorPage()
        { InitializeComponent (); }
    }
}
