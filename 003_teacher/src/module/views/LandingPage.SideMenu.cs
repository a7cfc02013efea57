/*
 * Opens a side menu when the landing page's head label is tapped, creating the menu once and
 * reusing it on later taps.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Text.Json;
using Teacher.module.ai;
using Teacher.module.viewModels;

namespace Teacher.module.views
{
    public partial class LandingPage : BaseLandingPage
    {
        void onHeadLabelTap()
        {
            if (sideMenu == null)
            {
                sideMenu = new SideMenu();
            }

            // The as cast yields null when the current main page is not a BaseContentPage.
            sideMenu.Show(Microsoft.Maui.Controls.Application.Current.MainPage as BaseContentPage);
        }


        public void show(bool clearStack = true)
        {

        }
    }

}
