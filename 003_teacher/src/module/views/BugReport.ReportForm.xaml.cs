/*
 * Modal page that sends a bug report about one question: it cleans the typed message and optional
 * email, sends them with the app version, cache version and question details through
 * Services.Analytics.ReportMessage, then closes. The constructor assigns the disclaimer before
 * setting BindingContext to the page itself.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using teacher.module.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BugReport : BaseContentPage
    {
        private QuestionItem questionItem;
        private string disclaimerText;
        public string disclaimer
        {
            get { return disclaimerText; }
            // Raising the change notification lets bindings on this page see a new value.
            set { disclaimerText = value; this.OnPropertyChanged("disclaimer"); }
        }

        public BugReport(QuestionItem item)
        {
            InitializeComponent();
            questionItem = item;
            disclaimer = ProjectSettings.bugReportDisclaimer;
            BindingContext = this;
        }

        private async void OnSendTapped(object c, EventArgs e)
        {
            // An empty message closes the page without sending anything.
            if (string.IsNullOrEmpty(messageEditor.Text))
            {
                Navigation.PopModalAsync();
                return;
            }

            // Matches a whole img tag with a quoted src, so `<img src="a.png">` is removed; script
            // markers go first, then img tags, and encoding last turns any remaining markup into
            // plain text.
            var imgRegex = new Regex(@"\<img.+?src\=(""|')(?<src>.+?)(""|').*?\>");
            var text = WebUtility.HtmlEncode(imgRegex.Replace(messageEditor.Text
                .Replace("<script", "")
                .Replace("</script", ""), "").Trim());

            var email = !string.IsNullOrEmpty(emailEntry.Text)
                ? WebUtility.HtmlEncode(imgRegex.Replace(emailEntry.Text
                    .Replace("<script", "")
                    .Replace("</script", ""), "").Trim())
                : "(no email provided)";
            
            // A message made only of an img tag or whitespace ends up empty here and is not sent.
            if (string.IsNullOrEmpty(text))
            {
                Navigation.PopModalAsync();
                return;
            }

            Acr.UserDialogs.UserDialogs.Instance.ShowLoading(AppResources.plsWait);
            // Lines are joined with `<br>` in a fixed order: version, cache version, question id,
            // category, question, email, message.
            var response = await Services.Analytics.ReportMessage(
                "Version " + Xamarin.Essentials.VersionTracking.CurrentVersion + "<br>" +
                $"CV {Services.Prefs.GetCacheVersion()}<br>" +
                $"{questionItem.id}<br>" +
                $"{questionItem.categoryWithType}<br>" +
                $"{questionItem.question}<br>" +
                $"{email}<br>" +
                $"{text}"
            );
            
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
            await Task.Yield();
            
            // A blank or whitespace-only response counts as a failure, but the page closes either
            // way.
            if (string.IsNullOrEmpty(response) || string.IsNullOrEmpty(response.Trim()))
                await Acr.UserDialogs.UserDialogs.Instance.AlertAsync(AppResources.somethingWentWrong,
                    AppResources.error, AppResources.ok);

            await Navigation.PopModalAsync();
        }

        private void OnCancelTapped(object c, EventArgs e)
        {
            Navigation.PopModalAsync();
        }
    }
}
