/*
 * Backs an embeddable account panel whose XAML binds to this view's own properties: login state,
 * name, email, invited school, premium status, sync text and font sizes. The constructor fills
 * every value from AccountService, Prefs and AppConfig, then subscribes to their static events so
 * later changes in login, sync result, premium or font size flow back into the bound properties.
 * Handlers are removed on Unloaded and taken again on Loaded, with state re-read each time. The
 * two click handlers run on the dispatcher: one logs out after a confirmation or opens LoginPage,
 * the other either offers premium, runs a merge sync or shows an unavailability alert.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls;
using System;
using Teacher.module.services;
using Teacher.module.models;

#nullable enable

namespace Teacher.module.views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmbeddedLoginPage : ContentView
    {
        /// <summary>
        /// Every bindable property below stores into a backing field and raises OnPropertyChanged
        /// with its own name, so XAML bindings refresh on each assignment, even when the value is
        /// unchanged.
        /// </summary>
        string? m_school;
        public string? school
        {
            get { return m_school; }
            set
            {
                m_school = value;
                OnPropertyChanged(nameof(school));
            }
        }

        bool m_showSyncButton;
        public bool showSyncButton
        {
            get { return m_showSyncButton; }
            set
            {
                m_showSyncButton = value;
                OnPropertyChanged(nameof(showSyncButton));
            }
        }

        bool m_isLoggedIn;
        public bool isLoggedIn
        {
            get { return m_isLoggedIn; }
            set
            {
                m_isLoggedIn = value;
                OnPropertyChanged(nameof(isLoggedIn));
            }
        }

        string? m_email;
        public string? email
        {
            get { return m_email; }
            set
            {
                m_email = value;
                OnPropertyChanged(nameof(email));
            }
        }

        string? m_name;
        public string? name {
            get
            {
                // Reads fall back to a fixed guest label when the stored name is null or empty, so
                // the binding never shows a blank name. The field itself keeps the raw value.
                if (string.IsNullOrEmpty(m_name))
                    return "Гость";
                return m_name;
            }
            set 
            { 
                m_name = value;
                OnPropertyChanged(nameof(name));
            }
        }

        string? m_syncText;
        public string? syncText
        {
            get { return m_syncText; }
            set { m_syncText = value; OnPropertyChanged(nameof(syncText)); }
        }

        bool m_syncInProgress;
        public bool syncInProgress
        {
            get { return m_syncInProgress; }
            set
            {
                m_syncInProgress = value; OnPropertyChanged(nameof(syncInProgress));
            }
        }

        bool m_showAccountPanel;
        public bool showAccountPanel
        {
            get { return m_showAccountPanel; }
            set { m_showAccountPanel = value; OnPropertyChanged(nameof(showAccountPanel)); }
        }

        string? m_premiumStatus;
        public string? premiumStatus
        {
            get { return m_premiumStatus; }
            set { m_premiumStatus = value; OnPropertyChanged(nameof(premiumStatus)); }
        }

        /// <summary>
        /// Has no backing field: reads and writes go straight to Prefs.mainFontSize. The setter
        /// also notifies macroFontSize, because that value is derived from the main size.
        /// </summary>
        public int mainFontSize
        {
            get { return Prefs.mainFontSize; }
            set
            {
                Prefs.mainFontSize = value;
                OnPropertyChanged(nameof(mainFontSize));
                OnPropertyChanged(nameof(macroFontSize));
            }
        }

        /// <summary>
        /// Stored in Prefs like the main size. The setter also notifies microFontSize, because that
        /// value is derived from the secondary size.
        /// </summary>
        public int secondaryFontSize
        {
            get { return Prefs.secondaryFontSize; }
            set
            {
                Prefs.secondaryFontSize = value;
                OnPropertyChanged(nameof(secondaryFontSize));
                OnPropertyChanged(nameof(microFontSize));
            }
        }

        /// <summary>
        /// Scales the secondary size by 12/14 and truncates the result: 14 gives 12, and 15 gives
        /// 180/14 = 12.857, which becomes 12.
        /// </summary>
        public int microFontSize => (int)(Prefs.secondaryFontSize * 12f / 14f);
        /// <summary>
        /// Scales the main size by 17/16 and truncates the result: 16 gives 17, and 20 gives 340/16
        /// = 21.25, which becomes 21.
        /// </summary>
        public int macroFontSize => (int)(Prefs.mainFontSize * 17f / 16f);

        public EmbeddedLoginPage()
        {
            InitializeComponent();
            
            // Both visibility flags are computed only here from config and the current premium
            // state. No handler in this class recomputes them later.
            showSyncButton = (AppConfig.current.sync.sellPremium || Prefs.IsPremiumActive());
            showAccountPanel = (AppConfig.current.sync.enabled || Prefs.IsPremiumActive());
            syncInProgress = false;

            UpdateSyncText();
            // Fills login state, name, email, school, premium status and sync text before
            // BindingContext is set. The bindings then read these filled values when they attach.
            HandleLoggedInChanged(this, new AccountService.BoolEventArgs(AccountService.isLoggedIn));

            BindingContext = this;

            // Static events hold a reference to this view, so the subscriptions are dropped when
            // the view is unloaded and taken again, with the state refreshed, when it is loaded.
            Prefs.onPremiumChanged += UpdatePremiumStatus;
            AccountService.onLoggedInChanged += HandleLoggedInChanged;
            AccountService.onSyncFinished += HandleAccountSyncFinished;
            Prefs.onMainFontSizeChanged += HandleMainFontSizeChanged;
            Prefs.onSecondaryFontSizeChanged += HandleSecondaryFontSizeChanged;
            Loaded += HandleLoaded;
            Unloaded += HandleUnloaded;
        }

        /// <summary>
        /// HandleUnloaded runs first so the handlers added in the constructor, or by an earlier
        /// Loaded, are removed before being added again. Without it, each load would stack another
        /// copy and every event would fire the handlers repeatedly. Removing a delegate that is not
        /// subscribed does nothing.
        /// </summary>
        private void HandleLoaded(object? sender, EventArgs e)
        {
            HandleUnloaded(sender, e);
            Prefs.onPremiumChanged += UpdatePremiumStatus;
            AccountService.onLoggedInChanged += HandleLoggedInChanged;
            AccountService.onSyncFinished += HandleAccountSyncFinished;
            Prefs.onMainFontSizeChanged += HandleMainFontSizeChanged;
            Prefs.onSecondaryFontSizeChanged += HandleSecondaryFontSizeChanged;
            // Events raised while the view was unloaded were missed, so login state is re-read.
            // The font handlers are called directly so their setters re-notify the bindings with
            // the current Prefs values.
            HandleLoggedInChanged(this, new AccountService.BoolEventArgs(AccountService.isLoggedIn));
            HandleMainFontSizeChanged(this, e);
            HandleSecondaryFontSizeChanged(this, e);
        }

        private void HandleUnloaded(object? sender, EventArgs e)
        {
            Prefs.onPremiumChanged -= UpdatePremiumStatus;
            AccountService.onLoggedInChanged -= HandleLoggedInChanged;
            AccountService.onSyncFinished -= HandleAccountSyncFinished;
            Prefs.onMainFontSizeChanged -= HandleMainFontSizeChanged;
            Prefs.onSecondaryFontSizeChanged -= HandleSecondaryFontSizeChanged;
        }

        ~EmbeddedLoginPage() 
        {
            // Drops the same five handlers as HandleUnloaded.
            Prefs.onPremiumChanged -= UpdatePremiumStatus;
            AccountService.onLoggedInChanged -= HandleLoggedInChanged;
            AccountService.onSyncFinished -= HandleAccountSyncFinished;
            Prefs.onMainFontSizeChanged -= HandleMainFontSizeChanged;
            Prefs.onSecondaryFontSizeChanged -= HandleSecondaryFontSizeChanged;
        }

        private void HandleSecondaryFontSizeChanged(object? sender, EventArgs e)
        {
            // Writes the Prefs value back through the property, which stores the same number and
            // raises notifications for both the secondary and the micro size.
            secondaryFontSize = Prefs.secondaryFontSize;
        }

        private void HandleMainFontSizeChanged(object? sender, EventArgs e)
        {
            mainFontSize = Prefs.mainFontSize;
        }

        private void HandleAccountSyncFinished(object? sender, AccountService.BoolEventArgs e)
        {
            // A successful sync shows the last sync time and copies AccountService's current name
            // and email. A failed sync goes to UpdateSyncText(false), which picks a failure
            // message based on premium status.
            if (e.boolValue)
            {
                UpdateSyncText();
                name = AccountService.name;
                email = AccountService.email;
            }
            else
            {
                UpdateSyncText(false);
            }
        }

        private void HandleLoggedInChanged(object? sender, AccountService.BoolEventArgs e)
        {
            isLoggedIn = e.boolValue;
            name = AccountService.name;
            email = AccountService.email;

            // A non-empty school name is shown after a fixed invitation prefix. Null or empty
            // clears the bound school text to null.
            var schoolName = Prefs.GetSchool();
            if (!string.IsNullOrEmpty(schoolName))
                school = "Приглашен: " + schoolName;
            else
                school = null;

            // Premium and sync text are refreshed on every login change because both depend on
            // Prefs values that can differ per account.
            UpdatePremiumStatus(null, EventArgs.Empty);
            UpdateSyncText();
        }

        private void UpdatePremiumStatus(object? sender, EventArgs e)
        {
            var expires = Prefs.GetAuthPremiumExpires();
            // new DateTime() is DateTime.MinValue, so this branch runs only when some expiry has
            // been stored. An expiry in the future shows the valid-until text. One within the last
            // 30 days shows the expired text. Anything older leaves premiumStatus at its previous
            // value. For example, an expiry 10 days ago gives the expired text, while one 40 days
            // ago sets nothing.
            if (expires > new DateTime())
            {
                if (expires > DateTime.Now)
                    premiumStatus = "Премиум доступ до: " + expires.ToString("dd MMM yyyy");
                else if (expires > DateTime.Now - new TimeSpan(30, 0, 0, 0))
                    premiumStatus = "Премиум доступ истек: " + expires.ToString("dd MMM yyyy");
            }
            else
            {
                premiumStatus = null;
            }
        }

        private void UpdateSyncText(bool success = true)
        {
            // The default success path shows the stored sync time. On failure, an active premium
            // means the network message, and otherwise the no-premium message.
            if (success)
                syncText = "Синхронизировано: " + Prefs.GetSyncDatetimeStr();
            else if (Prefs.IsPremiumActive())
                syncText = "Не синхронизировано: нет сети";
            else
                syncText = "Не синхронизировано: нет Премиум доступа";
        }

        private void HandleLoginClick(object? sender, EventArgs e)
        {
            CallFilter.Call(this, 1.0f, () =>
            {
                // Dispatcher.Dispatch runs the async body on the UI thread, where the alerts and
                // page navigation happen.
                Dispatcher.Dispatch(async () =>
                {
                    if (isLoggedIn)
                    {
                        if (await MainPage.DisplayAlertStatic("Выход", "Выйти из аккаунта?", "Выход", "Отмена"))
                        {
                            // The flag is raised only around this LogOut call. The finally block
                            // clears it even if LogOut throws, so later logouts are not affected.
                            AccountService.skipLogoutMessage = true;
                            try
                            {
                                AccountService.LogOut();
                            }
                            finally
                            {
                                AccountService.skipLogoutMessage = false;
                            }
                        }
                    }
                    else
                    {
                        await new LoginPage(false).Show();
                    }
                });
            });
        }

        private void HandleManualSyncClick(object? sender, EventArgs e)
        {
            CallFilter.Call(this, 1.0f, () =>
            {
                Dispatcher.Dispatch(async () =>
                {
                    // Without active premium, the purchase prompt appears only when the config
                    // sells premium. Otherwise the click does nothing.
                    if (!Prefs.IsPremiumActive())
                    {
                        if (AppConfig.current.sync.sellPremium)
                        {
                            if (await MainPage.DisplayAlertStatic("Премиум доступ", "Для использования функции синхронизации прогресса обучения необходимо приобрести Премиум доступ", "Купить", "Отмена"))
                            {
                                // Every modal page is popped before NavigateFromMenu is called, so
                                // the navigation happens with the modal stack empty.
                                while (Shell.Current.Navigation.ModalStack.Count > 0)
                                    await MainPage.PopModalAsync();

                                await MainPage.mainPage.NavigateFromMenu(10, true, true);
                            }
                        }
                    }
                    else if (AppConfig.current.sync.enabled && AppConfig.current.sync.manualEnabled)
                    {
                        // syncInProgress is raised for the bound UI, followed by a half-second
                        // pause before the merge sync. The force argument comes from the
                        // manualForceEnabled setting. The result reaches this view through
                        // onSyncFinished rather than through this call.
                        syncInProgress = true;
                        await System.Threading.Tasks.Task.Delay(500);
                        await AccountService.SyncProgress(AccountService.SyncMode.Merge, AppConfig.current.sync.manualForceEnabled);
                        syncInProgress = false;
                    }
                    else
                        MainPage.DisplayAlertStatic("Ой!", "Сервис синхронизации временно недоступен. Проводятся технические работы или произошел сбой.\n\nПожалуйста, попробуйте немного позже или напишите нам на " + AppConfig.manifest.email, "ОК");
                });
            });
        }
    }
}
