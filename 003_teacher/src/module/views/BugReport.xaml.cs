/*
 * Collects a free-text bug report and an optional email about one question, strips both to an
 * allowed character set, and sends them through Analytics.ReportMessage along with the platform,
 * app version, cache version and question details. The constructor stores the question and binds
 * the view to itself so the disclaimer shows. HandleSend runs inside CallFilter and the
 * dispatcher, shows a wait popup while sending, and then closes the report popup.
 */
using localization;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.views;

namespace Teacher.module.views;

public partial class BugReport : BasePopup
{
    QuestionItem m_item;

    string m_disclaimer;
    
    /// <summary>
    /// Each set raises OnPropertyChanged so a bound control picks up the new text.
    /// </summary>
    public string disclaimer
    {
        get => m_disclaimer;
        set
        {
            m_disclaimer = value;
            OnPropertyChanged(nameof(disclaimer));
        }
    }
    
    public BugReport(QuestionItem item)
    {
        InitializeComponent();
        BackgroundColor = UIExtensions.GetColor("QuestionWindowBackground");
        
        m_item = item;

        disclaimer = ProjectSettings.bugReportDisclaimer;
        
        // Binding to the popup itself lets the XAML bind to disclaimer.
        BindingContext = this;
    }

    async void HandleSend(object sender, EventArgs e)
    {
        await CallFilter.Call(this, 1, async () =>
        {
            await Dispatcher.DispatchAsync(async () =>
            {
                if (string.IsNullOrEmpty(text.Text))
                {
                    Close();
                    return;
                }
                
                // Matches any character other than Latin and Cyrillic letters (including the
                // listed extra Cyrillic letters), digits, parentheses, ?, +, space, dot, hyphen
                // and @, so Replace deletes them.
                var regex = new System.Text.RegularExpressions.Regex(@"[^a-zA-Z0-9а-яА-ЯӘәҒғҚқҢңӨөҰұҮүҺһІіЁёЙй()?+ \.\-@]");
                // Line breaks become spaces before filtering, so "a\nb!" becomes "a b" rather than
                // "ab".
                var message = regex.Replace(text.Text.Replace("\n", " ").Replace("\r", " "), "").Trim();

                var useremail = !string.IsNullOrEmpty(email.Text) ? regex.Replace(email.Text.Replace("\n", " ").Replace("\r", " "), "").Trim() : Locales.bugreport_no_adress;
                
                // Text made only of removed characters, such as "!!!", ends up empty here and
                // closes without sending.
                if (string.IsNullOrEmpty(message))
                {
                    Close();
                    return;
                }
                
                var popup = new PleaseWaitPopup(Locales.bugreport_sending);
                string success;
                try
                {
                    popup.Show();
                    await Task.Delay(1000);
                    success = await Analytics.ReportMessage($"Платформа: {Microsoft.Maui.Devices.DeviceInfo.Platform.ToString()}. \r\n" +
                                                            $"Версия: {Microsoft.Maui.ApplicationModel.VersionTracking.CurrentVersion}. \r\n" +
                                                            $"База: {Prefs.GetCacheVersion()}. \r\n\r\n" +
                                                            $"Вопрос: ID{m_item.id} ({m_item.categoryWithType + " - " + m_item.question}). \r\n\r\n" +
                                                            $"Email: {useremail}\r\n\r\n" +
                                                            $"Сообщение: {message}");
                }
                finally
                {
                    // The finally block closes the wait popup even if ReportMessage throws.
                    popup?.Close();
                }
            
                await Task.Yield();
                
                // The done alert appears only when the returned string is null, empty or
                // whitespace; any other result closes the popup without an alert.
                if (String.IsNullOrEmpty(success) || string.IsNullOrEmpty(success.Trim()))
                {
                    await MainPage.DisplayAlertStatic(Locales.generic_done, Locales.bugreport_success_message, "OK");
                }
                
                Close();
            });
        });
    }
    
    void HandleCancel(object sender, EventArgs e)
    {
        Dispatcher.Dispatch(() => {
            Close();
        });
    }
}
