using Microcharts;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Teacher.Models;
using Teacher.service;
using Teacher.module.pages.popUp;
using CommunityToolkit.Maui.Extensions;
using Teacher.module.viewModels;
using Teacher.module.pages;

namespace Teacher.module.views;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MyPlanPage : BaseContentPage
{
    /// <summary>
    /// One named category of the plan, nested in the page and deriving from BaseViewModel.
    /// </summary>
    public class MyPlanCategory : BaseViewModel
    {
        /// <summary>
        /// An auto-property, so a later change raises no change notification here and bound labels
        /// keep the old name.
        /// </summary>
        public string name { get; set; }
    }
}
