/*
 * Builds the landing page's link list from the app configuration and sends taps on its tiles to
 * other pages or to the system launcher. The page binds to itself, so the XAML reads the links
 * collection directly. Each configuration change rebuilds that collection from scratch, and every
 * tap handler except the plan and info-box ones runs through CallFilter.Call with this page and
 * 1.0f.
 */
using System;
using System.Linq;
using System.Text.Json;
using System.Timers;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.PlatformConfiguration.AndroidSpecific;
using Microsoft.Maui.Graphics;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using MenuItem = Microsoft.Maui.Controls.MenuItem;

namespace Teacher.module.views;

public partial class LandingPage : BaseLandingPage {

    public System.Collections.ObjectModel.ObservableCollection<LinkItem> links { get; set; } = new System.Collections.ObjectModel.ObservableCollection<LinkItem>() {

    };

    /// <summary>
    /// Clears before adding, so repeated config changes replace the list rather than append to it;
    /// each LinkItem gets this page as its owner.
    /// </summary>
    private void HandleAppConfigChanged (AppConfig config) {
        links.Clear();
        config.menuLinks.ForEach(x => {
            links.Add(new LinkItem(this) { link = x.link, name = x.name });
        });
    }

    public LandingPage() {

        // Filling links before InitializeComponent lets the bindings see the current items when
        // they are first set up.
        HandleAppConfigChanged(AppConfig.current);
        AppConfig.onChanged += HandleAppConfigChanged;

        InitializeComponent();

        this.BindingContext = this;
    }

    ~LandingPage() {
        AppConfig.onChanged -= HandleAppConfigChanged;
    }

    private async void MyPlanClickHandler (object sender, EventArgs e) {
        try {
            
            await MenuPage.rootPage.NavigateFromMenu(new MyPlanPage(), true, true);
        
        } catch (Exception exc) {
            // Because the handler is async void, this catch keeps failures from escaping; with no
            // ReportError set they are dropped.
            ApiManager.ReportError?.Invoke("EXCEPTION", exc);
        }
    }

    private void LibraryClickHandler (object sender, EventArgs e) {
        CallFilter.Call(this, 1.0f, () => {
            Dispatcher.Dispatch(() => {
                var page = new LibraryPage (false, "all", "Библиотека");

                MainPage.mainPage.NavigateFromMenu(page, true, true);
            });
        });
    }

    private void CoopClickHandler (object sender, EventArgs e) {
        CallFilter.Call(this, 1.0f, () => {
            Dispatcher.Dispatch(() => {
                var model = DependencyService.Get<MockDataStore>().config.allPages.FirstOrDefault(x => x.id == "coop");
                // When no page has id "coop", the tap does nothing.
                if (model != null)
                {
                    Navigation.PushAsync(new WebPage(model, null));
                }   
            });
        });
    }

    private void HandleLinkClicked (object sender, EventArgs e) {
        CallFilter.Call(this, 1.0f, () => {
            // Only a Border whose BindingContext is a LinkItem is handled, and a null link is
            // ignored.
            var model = ((sender as Border)?.BindingContext) as LinkItem;
            if (model == null) { return; }

            if (model.link != null) {
                Launcher.OpenAsync(new Uri(model.link));
                return;
            }

        });
    }

    private void HandleInfoBoxClicked (object sender, EventArgs e) {
        // Does nothing when no action is set.
        infoBoxAction?.Invoke();
    }

}
