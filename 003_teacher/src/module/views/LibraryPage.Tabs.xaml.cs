/*
 * Tabbed page whose grid item taps route navigation through the static root page held by MenuPage,
 * passing menu index 9.
 */
using System;
using teacher.module.ViewModels;
using teacher.ViewModels;
using teacher.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LibraryPage : TabbedPage
    {
        public LibraryPage()
        {
            InitializeComponent();
        }

        private void GridItem_Tapped(object sender, EventArgs e)
        {
            // Needs MenuPage.rootPage to be assigned before any tap reaches this handler.
            MenuPage.rootPage.NavigateFromMenu(9);
        }
    }
}
