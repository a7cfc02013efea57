/*
 * Menu actions for MenuPage: it rebuilds the custom-links category and the rate-us visibility when
 * app config changes, opens store pages by platform and store build, shares an app store link, and
 * routes menu taps. Each tap handler runs its work through CallFilter.Call(this, 1, …) and then
 * Dispatcher.Dispatch before navigating through rootPage.NavigateFromMenu. Failures in
 * ShareAppLink fall back to OpenRateUs, and on non-iOS devices OpenDevPage also ends in
 * OpenRateUs.
 */
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Microsoft.Maui.Controls;

namespace Teacher.module.views;

public partial class MenuPage : BaseContentView
{
    private void HandleAppConfigChanged(AppConfig config)
    {
        // Rate-us shows only if the passed config enables it and either AppConfig.current allows
        // free rate-us or the user has the full or premium version; note the second part reads
        // AppConfig.current, not config.
        rateUsVisible = config.showRateUs && (AppConfig.current.freeRateUs || Prefs.IsFullVersionOrPremium());
        
        // Existing links are cleared before re-registering, so repeated config changes do not
        // stack duplicates; if no category has the linksMenu text, nothing is cleared but links
        // are still registered.
        var linksItem = categoryItems.FirstOrDefault(x => x.text == linksMenu);
        if (linksItem != null)
        {
            linksItem.items.Clear();
        }

        config.menuLinks.ForEach(x =>
        {
            // Entries lacking a link or a name are skipped.
            if (x.link != null && x.name != null)
            {
                RegisterCustomLink(x.link, x.name, ImageSource.FromFile("menu_link.png"));
            }
        });
    }

    public static void OpenRateUs()
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            MockDataStore.iosMarketURL.OpenURL();
        }
        else
        {
            try
            {
                if (Plugin.StoreReview.CrossStoreReview.IsSupported)
                {
                    // RuStore builds open the rustore scheme with the package name; other builds
                    // use the plugin's review page.
                    if (ProjectSettings.isRuStore) 
                        ("rustore://apps.rustore.ru/app/" + AppInfo.PackageName).OpenURL();
                    else
                        Plugin.StoreReview.CrossStoreReview.Current.OpenStoreReviewPage(AppInfo.PackageName);
                }
                else
                {
                    MockDataStore.androidMarketURL.OpenURL();
                }
            }
            catch
            {
                // Any failure while opening a store page falls back to the market URL.
                try { MockDataStore.androidMarketURL.OpenURL(); } catch { }
            }
            
        }
    }

    public static async void ShareAppLink()
    {
        try
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                await Share.RequestAsync(new ShareTextRequest
                {
                    Text = $"Приложение \"{AppInfo.Name}\" в AppStore: \n" + MockDataStore.iosMarketURL.Replace("itms-apps://itunes.apple.com", "https://apps.apple.com/ru") + "?platform=iphone",
                    Title = $"Ссылка на \"{AppInfo.Name}\""
                });       
            }
            else
            {
                if (ProjectSettings.isRuStore)
                {
                    await Share.RequestAsync(new ShareTextRequest
                    {
                        Text = $"Приложение \"{AppInfo.Name}\" в RuStore: \n" + "https://apps.rustore.ru/app/" + AppInfo.PackageName,
                        Title = $"Ссылка на \"{AppInfo.Name}\""
                    });    
                }
		        else
                {
                    await Share.RequestAsync(new ShareTextRequest
                    {
                        Text = $"Приложение \"{AppInfo.Name}\" в GooglePlay: \n" + "https://play.google.com/store/apps/details?id=" + AppInfo.PackageName,
                        Title = $"Ссылка на \"{AppInfo.Name}\""
                    });    
                }
            }
        }
        catch (Exception e)
        {
            // Any failure while sharing opens the store page instead.
            MenuPage.OpenRateUs();
        }
    }

    public static void OpenDevPage()
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            "https://apps.apple.com/developer/id0000000000".OpenURL();
        }
        else
        {
            OpenRateUs();
        }
    }
    /// <summary>
    /// Navigates to menu index 0 through the same filtered, dispatched path as the other handlers.
    /// </summary>
    private void ChangeDbClick(object sender, EventArgs e)
    {
        CallFilter.Call(this,1, () =>
        {
            Dispatcher.Dispatch(() => { rootPage.NavigateFromMenu(0); });
        });
    }

    private void ActivateLicense(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                rootPage.NavigateFromMenu(10);
            });
        });   
    }

    private void ViewCell_Tapped(object sender, EventArgs e)
    {
        var obj = (BindableObject)sender;
        // The cell's binding context must be a CustomMenuItem, or the cast throws before any
        // filtering.
        CustomMenuItem item = (CustomMenuItem)obj.BindingContext;
        
        CallFilter.Call(this, 1, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                // The click animation finishes before anything opens.
                await item.AnimateClick();
                // A non-empty url takes priority over action and page; action takes priority over
                // page; with none of them set the tap does nothing.
                if (!string.IsNullOrEmpty(item.url))
                {
                    item.url.OpenURL();
                    return;
                }
                if (item.action != null)
                {
                    item.action();
                }
                else if (item.page != null)
                {
                    rootPage.NavigateFromMenu(item.page);
                }
            });
        });
    }

    private void HandleCategoryCrossTap(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                // Here the context is read inside the dispatched callback, and errors from the
                // action are caught rather than left to propagate.
                var item = (CustomCategoryMenuItem)((BindableObject)sender).BindingContext;
                try
                {
                    item.action?.Invoke();
                }
                catch (Exception err)
                {
                    // Reporting is skipped when ReportError is null; the prefix identifies this
                    // handler in reports.
                    ApiManager.ReportError?.Invoke("MenuPage 1: " + err.ToString(), err);
                }
            });
        });
    }
    private void HandleOpenLanding(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1, () =>
        {
            Dispatcher.Dispatch(() =>
            {
                rootPage.NavigateFromMenu(5);
            });
        });   
    }
}
