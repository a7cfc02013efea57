/*
 * Builds the shop popup: loads its compiled XAML, then creates a ShopViewModel that holds a
 * reference back to this page.
 */
using Teacher.module.viewModels;
using Microsoft.Maui.Controls.Shapes;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls.Xaml;
using Teacher.module.models;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShopPage : BasePopup, INavigationHandler
{
    public ShopPage()
    {
        InitializeComponent();
        // Created after InitializeComponent, so the XAML-defined controls already exist.
        viewModel = new ShopViewModel(this);
    }
}
