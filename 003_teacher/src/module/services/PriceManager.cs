/*
 * Keeps a shared current price and sale texts and passes them to onPriceChanged once a second. The
 * static constructor starts Execute, an async void loop, and flags a refresh whenever the app
 * configuration changes. On iOS it alternates between a starter-pack sale window with a countdown
 * and a wait for the next window. On other platforms it computes a fixed sale once and then keeps
 * republishing it.
 */
using System;
using Teacher.module.models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System.Threading.Tasks;

namespace Teacher.module.services
{
    public static class PriceManager
    {
        public static Action<AppPrice, string, string> onPriceChanged;
        public static AppPrice currentPrice;
        public static string saleString;
        public static string counterString;
        static bool forceUpdate;

        static PriceManager()
        {
            currentPrice = new AppPrice();
            Execute();
            forceUpdate = false;
            AppConfig.onChanged -= OnAppConfigChanged;
            AppConfig.onChanged += OnAppConfigChanged;
        }

        private static void OnAppConfigChanged(AppConfig obj)
        {
            forceUpdate = true;
        }

        private static async void Execute()
        {
            try
            {
                if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    currentPrice = await Prefs.GetAppPrice(AppConfig.current.scode, false);
                    while (true)
                    {
                        // Counts down to the expiry date from Prefs. The text shows only the
                        // minutes and seconds parts, so 4 minutes 5 seconds left reads 04:05.
                        for (var d = Prefs.GetStarterPackExpirationDate(); (d - DateTime.Now).TotalSeconds > 0; )
                        {
                            saleString = AppConfig.current.starterPackDesc;
                            counterString = (d - DateTime.Now).ToString(@"mm\:ss");

                            if (forceUpdate)
                            {
                                // Refetches with true only after OnAppConfigChanged has flagged a
                                // configuration change.
                                currentPrice = await Prefs.GetAppPrice(AppConfig.current.scode, true);
                                forceUpdate = false;
                            }

                            onPriceChanged?.Invoke(currentPrice, saleString, counterString);

                            await Task.Delay(1000);
                        }
                        saleString = null;
                        counterString = null;
                        currentPrice = await Prefs.GetAppPrice(AppConfig.current.scode, false);

                        for (var d = Prefs.GetNextStarterPackDate(); (d - DateTime.Now).TotalSeconds > 0; )
                        {
                            onPriceChanged?.Invoke(currentPrice, saleString, counterString);

                            await Task.Delay(1000);
                        }

                        // Starts the next window, and the forced flag refetches the price on that
                        // window's first tick.
                        Prefs.ResetStarterPack();
                        forceUpdate = true;
                        await Task.Delay(1000);
                    }
                }
                else
                {
                    saleString = null;
                    counterString = null;
                    currentPrice = await Prefs.GetAppPrice(AppConfig.current.scode, false);
                    try
                    {
                        var ci = System.Globalization.CultureInfo.CurrentCulture.Clone() as System.Globalization.CultureInfo;
                        ci.NumberFormat.NumberDecimalSeparator = ".";
                        if (currentPrice.pureBasePrice > 0)
                        {
                            saleString = AppConfig.current.starterPackDesc;
                            counterString = "-30%";
                            // The fetched price becomes the sale price that AppPrice.price shows.
                            // basePrice becomes a higher "before" price: pureBasePrice times 1.1,
                            // truncated, rounded down to tens, plus 9, formatted with '.' as the
                            // decimal separator. For 199 that gives 218, then 210, then "219.00".
                            currentPrice.discontPrice = currentPrice.basePrice;
                            var ci1 = System.Globalization.CultureInfo.CurrentCulture.Clone() as System.Globalization.CultureInfo;
                            ci1.NumberFormat.NumberDecimalSeparator = ".";
                            currentPrice.basePrice = (((int)(currentPrice.pureBasePrice * 1.1f)) - ((int)(currentPrice.pureBasePrice * 1.1f)) % 10 + 9).ToString("0.00", ci1);
                        }
                    }
                    catch
                    {
                        // If the markup fails, the plain fetched price is used with no sale text.
                        saleString = null;
                        counterString = null;
                        currentPrice = await Prefs.GetAppPrice(AppConfig.current.scode, false);
                    }

                    // The price is fixed from here on, so this loop only republishes it every
                    // second.
                    while (true)
                    {
                        onPriceChanged?.Invoke(currentPrice, saleString, counterString);

                        await Task.Delay(1000);
                    }
                }
            }
            catch
            {
            }
            // These lines run only when an exception ends Execute, because neither loop exits
            // otherwise; the exception is swallowed and the sale texts are cleared.
            saleString = null;
            counterString = null;
        }
    }
}
