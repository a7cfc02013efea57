/*
 * A view model nested in MyPlanPage that holds a name and a BitSet mask, built from the page
 * passed to it.
 */
using Microcharts;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Teacher.module.models;
using CommunityToolkit.Maui.Extensions;
using Teacher.module.viewModels;

namespace Teacher.module.views;
public partial class MyPlanPage : BaseContentPage
{
    public class MyPlanCategory : BaseViewModel
    {
        public string name { get; set; }

        public BitSet mask;

        /// <summary>
        /// Only passes the page to BaseViewModel, so name and mask keep their default values until
        /// something assigns them.
        /// </summary>
        public MyPlanCategory(BaseContentPage c) : base(c)
        {
        }
    }
}
