using System.Runtime.CompilerServices;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Teacher.module.models;
using Teacher.module.viewModels;

namespace Teacher.module.views
{
    public partial class MyPlanCategoriesSelectorPage : BaseContentPage
    {
        public MyPlanCategoriesSelectorPage()
        {
            // InitializeComponent builds the XAML tree, so named elements like rootGrid exist only
            // after it runs.
            InitializeComponent();
        }
    }
}
