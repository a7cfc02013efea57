/*
 * Handles taps in the side menu: each tap clears the previous highlight, plays a short fade-in
 * animation, then navigates through rootPage or opens the item's link or action. A separate
 * endless loop polls the shared needsRefresh flag once a second and republishes bindings when set.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using teacher.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.Views
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [DesignTimeVisible(false)]
    [XamlFilePath("module\\Views\\MenuPage.xaml")]
    public partial class MenuPage : module.Views.BaseContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Starts dimmed and slightly shrunk, then adds 0.05 opacity and 0.01 scale (capped at 1)
        /// per step; only steps ending below half opacity wait 10 ms, so the rest finish at once.
        /// </summary>
        async Task AnimateClick(Layout layout)
        {
            layout.Scale = 0.98f;
            layout.Opacity = 0.25f;

            while (layout.Opacity < 1f)
            {
                layout.Scale = Math.Min(1f, layout.Scale + 0.01f);
                layout.Opacity += 0.05f;
                if (layout.Opacity < 0.5) await Task.Delay(10);
            }
            // Snaps both values to exactly 1, since repeated float additions can overshoot.
            layout.Opacity = 1f;
            layout.Scale = 1f;
        }

        async void OnHeaderTapped(object sender, EventArgs e)
        {
            if (selectedLayout != null)
            {
                selectedLayout.BackgroundColor = Color.Transparent;
            }
            selectedLayout = null;
            await AnimateClick(sender as Layout);
            rootPage.NavigateFromMenu(0);
        }

        async void RefreshLoop()
        {
            while (true)
            {
                if (needsRefresh)
                {
                    // An empty property name tells bindings that every property changed.
                    OnPropertyChanged("");
                    needsRefresh = false;
                }
                await Task.Delay(1000);
            }
        }

        async void OnMenuItemTapped(object sender, EventArgs e)
        {
            if (selectedLayout != null)
            {
                selectedLayout.BackgroundColor = Color.Transparent;
            }
            var view = (BindableObject)sender;
            var item = (CustomMenuItem)view.BindingContext;
            await item.AnimateClick();
            // A URL takes precedence over an action, and an action over page navigation.
            if (!string.IsNullOrEmpty(item.url))
            {
                ClientExtensions.OpenURL(item.url);
            }
            else if (item.action != null)
            {
                item.action.Invoke();
            }
            else
            {
                rootPage.NavigateFromMenu(item.page, true);
            }
        }
    }
}
