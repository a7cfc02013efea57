/*
 * Sets up the app shell: it applies the colour theme, registers `MockDataStore`, shows
 * `PreloaderPage` and subscribes to config changes, menu start and file-load events. After the
 * store loads its files, each ".json" entry is parsed as a list of `CargoItem` and gathered into
 * the shared static `cargo` list. The lifecycle overrides fetch the config again on start and
 * resume, and pass sleep, resume and window re-creation on through static actions that other code
 * can subscribe to.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Teacher;
using Teacher.module.services;
using Teacher.Views;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Teacher {

    /// <summary>
    /// One deserialized cargo entry; Json.NET fills `name`, `UNID` and `parameters` from the JSON
    /// objects in the loaded files.
    /// </summary>
    public class CargoItem : Teacher.module.viewModels.BaseViewModel
    {
        public string name { get; set; }
        public int UNID { get; set; }

        public CargoItem(module.views.BaseContentPage content) : base(content)
        {
        }

        /// <summary>
        /// Starts as an empty dictionary, so an item whose JSON leaves out `parameters` still has a
        /// usable, empty map.
        /// </summary>
        public Dictionary<string, string> parameters { get; set; } = new Dictionary<string, string>();
    }


    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Microsoft.Maui.Controls.Application {

        /// <summary>
        /// The reference never changes; `onPostLoadFiles` clears and refills the contents, so
        /// readers always see the latest load.
        /// </summary>
        public static readonly List<CargoItem> cargo = new List<CargoItem>();
        
        public static Action<bool> OnVolumeClick;
        public static Action OnAppSleep;
        public static Action OnAppResume;
        public static Action OnAppDeactivated;
        public static Action onAppRestoredFromDeepBackground;

        public App() {

            module.services.Prefs.ApplyColorTheme();
            InitializeComponent();

            DependencyService.Register<MockDataStore>();

            // `Get` only finds the store after the `Register` call above, so these two lines must
            // stay in this order.
            DependencyService.Get<MockDataStore>().onPostLoadFiles += onPostLoadFiles;
            
            MainPage = new PreloaderPage(); // PreloaderPage

            AppConfig.onChanged += onConfigChanged;

            MenuPage.onStart += onMenuStart;
        }

        private void onConfigChanged(AppConfig c)
        {
            // Only a non-empty message raises an alert, so a config with no message changes
            // nothing visible.
            if(!string.IsNullOrEmpty(c.message))
                module.views.MainPage.DisplayAlertStatic("Уведомление", c.message, "Ок");
        }

       ~App()
        {
            AppConfig.onChanged -= onConfigChanged;
            MenuPage.onStart -= onMenuStart;
        }

        private void onMenuStart(MenuPage mp)
        {
            System.Action click = () =>
            {
                MenuPage.rootPage.NavigateFromMenu(new CargoPage(), true);
                // The null-conditional call skips reporting when no handler is set, and navigation
                // still happens.
                ApiManager.ReportEvent?.Invoke("cargo");
            };
            mp.RegisterCustomInfoPage(click, "Билеты ЕГЭ", "Проверьте знания с помощью билетов!", "Перейти", null, 1, -1, null);

            System.Action tg = () =>
            {
                ClientExtensions.OpenURL("https://xn--80ank3e.xn--p1ai/documents/project/%D1%80%D0%B0%D1%81%D0%BF%D0%B8%D1%81%D0%B0%D0%BD%D0%B8%D0%B5_%D1%8D%D0%BA%D0%B7%D0%B0%D0%BC%D0%B5%D0%BD%D1%8B_%D0%B5%D0%B3%D1%8D_11_%D0%BA%D0%BB%D0%B0%D1%81%D1%81.pdf");
            };
            mp.RegisterCustomInfoPage(tg, "Расписание экзамена ЕГЭ", "Все предметы, запишите себе дату!", "Ссылка", null, 2, -1, null);

            System.Action wa = () =>
            {
                ClientExtensions.OpenURL("https://xn--80ank3e.xn--p1ai/documents/project/%D1%80%D0%B0%D1%81%D0%BF%D0%B8%D1%81%D0%B0%D0%BD%D0%B8%D0%B5_%D1%8D%D0%BA%D0%B7%D0%B0%D0%BC%D0%B5%D0%BD%D1%8B_%D0%BE%D0%B3%D1%8D_9_%D0%BA%D0%BB%D0%B0%D1%81%D1%81.pdf");
            };
            mp.RegisterCustomInfoPage(wa, "Расписание экзамена ОГЭ", "Все предметы, запишите себе дату!", "Ссылка", null, 3, -1, null);
        }


        private void onPostLoadFiles()
        {
            // Clearing first means a second load replaces the items instead of adding duplicates.
            cargo.Clear();
            foreach (var f in DependencyService.Get<MockDataStore>().files)
            {
                if(f.Key.EndsWith(".json"))
                {
                    // The entry is read through the archive opened with the database password.
                    using (var memoryStream = f.Value.ConstructStream())
                    {
                        // The whole entry is read into memory and decoded as UTF-8 before parsing.
                        string k = Encoding.UTF8.GetString(memoryStream.ToArray());
                        // A file that fails to parse is skipped quietly and the loop goes on. A
                        // file holding just `null` ends up here as well, because `AddRange` throws
                        // on a null list.
                        try
                        {
                            var cargoAction = Newtonsoft.Json.JsonConvert.DeserializeObject(k, typeof(List<CargoItem>));
                            cargo.AddRange(cargoAction as List<CargoItem>);
                        }
                        catch(Exception)
                        {
                        }
                    }
                }
            }
        }

        protected override void OnStart() {
            // The config is downloaded on both start and resume, so `onConfigChanged` may alert
            // each time.
            AppConfig.DownloadAppConfig();
        }

        protected override void OnSleep() {
            OnAppSleep?.Invoke();
            // Going to sleep fires both actions, `OnAppSleep` first.
            OnAppDeactivated?.Invoke();
        }

        protected override void OnResume() {
            AppConfig.DownloadAppConfig();
            OnAppResume?.Invoke();
        }

        bool m_windowCreated;

        /// <summary>
        /// A second window means the platform rebuilt the app's views after a deep background
        /// (on Android the activity is recreated), so behaviours must hook the new native views.
        /// </summary>
        protected override Window CreateWindow(IActivationState activationState) {
            // The first window only sets the flag; every later call signals a restore before it
            // builds the window.
            if (m_windowCreated)
                onAppRestoredFromDeepBackground?.Invoke();
            m_windowCreated = true;
            return base.CreateWindow(activationState);
        }
    }
}
