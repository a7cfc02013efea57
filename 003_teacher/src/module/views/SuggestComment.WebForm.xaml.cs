/*
 * Modal page that shows a question's text and image through bindings and hosts a web form. Once a
 * page whose URL contains "suggest" loads successfully, it passes the app package name, a database
 * name and the question id into the page's scripts, then calls formReady. Loading any other URL
 * closes the modal.
 */
using System;
using System.Text;
using teacher.module.Services;
using teacher.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuggestComment : BaseContentPage
    {
        private string _questionText;
        private ImageSource _imageSource;
        private string questionId;

        public string questionText
        {
            get { return _questionText; }
            set
            {
                _questionText = value;
                OnPropertyChanged();
            }
        }

        public ImageSource imageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                OnPropertyChanged();
            }
        }

        public SuggestComment(string questionId, string text, ImageSource img)
        {
            InitializeComponent();
            this.questionId = questionId;
            questionText = text;
            imageSource = img;
            // The properties are set first, so the binding reads the values already stored when it
            // attaches to this page.
            this.BindingContext = this;
            webView.Source = ApiManager.SuggestComment;
        }

        private string ConvertEncoding(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            // Text is encoded to UTF-8 and converted to ISO-8859-1, so any character outside
            // Latin-1 is replaced by the target encoding's fallback. Null or empty input is
            // returned unchanged.
            Encoding target = Encoding.GetEncoding("iso-8859-1");
            Encoding source = Encoding.GetEncoding("utf-8");
            byte[] sourceBytes = source.GetBytes(text);
            byte[] targetBytes = Encoding.Convert(source, target, sourceBytes);
            return target.GetString(targetBytes);
        }

        private async void WebView_Navigated(object sender, WebNavigatedEventArgs args)
        {
            // Failed or cancelled loads are ignored, so they neither close the page nor run any
            // script.
            if (args.Result != WebNavigationResult.Success)
                return;

            if (!args.Url.Contains("suggest"))
            {
                PopBtn_Tapped(sender, args);
                return;
            }

            // These calls are awaited in order, so formReady runs only after the three values are
            // set.
            await webView.EvaluateJavaScriptAsync("setPackageName('" + AppInfo.PackageName + "');");
            await webView.EvaluateJavaScriptAsync("setDatabase('" + ConvertEncoding(DependencyService.Get<MockDataStore>().config.cfg.dbInternalName) + "');");
            await webView.EvaluateJavaScriptAsync("setQuestionId('" + questionId + "');");
            await webView.EvaluateJavaScriptAsync("formReady();");
        }

        private void PopBtn_Tapped(object sender, EventArgs e)
        {
            // The pop happens only when isTopModalStack returns true.
            if (this.isTopModalStack())
            {
                Application.Current.MainPage.Navigation.PopModalAsync();
            }
        }
    }
}
