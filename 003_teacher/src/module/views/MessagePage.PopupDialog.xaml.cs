using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Reflection;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using teacher.module.Extensions;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Essentials;

namespace teacher.module.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagePage : PopupPage
    {
        bool _showYesNo;
        public bool showYesNo { 
            get { return _showYesNo; }
            set
            {
                _showYesNo = value;
                OnPropertyChanged(null);
            }
        }
        public bool yesNoResult;
        public bool finished;

        string _caption;
        public string caption
        {
            get { return _caption; } 
            set { _caption = value; }
        }

        public MessagePage(string title, string text, string image, bool useLabel)
        {
            InitializeComponent();

            caption = title;
            if (!string.IsNullOrEmpty(image))
            {
                TheImage.Source = ImageSource.FromResource($"{nameof(teacher)}.resource.{image}",
                                        typeof(ImageResourceExtension).GetTypeInfo().Assembly);
                TheImage.IsVisible = true;
            }
            else
            {
                TheImage.IsVisible = false;
            }

            if (useLabel)
            {
                TheLabel.Text = text;
                TheLabel.IsVisible = true;
                TheWebView.IsVisible = false;
            }
            else
            {
                TheLabel.IsVisible = false;
                TheWebView.IsVisible = true;
                TheWebView.Source = new HtmlWebViewSource() { Html = TextHtml(text, Device.RuntimePlatform == Device.Android ? 12 : 11) };
            }
            BindingContext = this ;

            finished = false;
            yesNoResult = false;
        }

        string TextHtml(string c, int e)
        {
            // add default text size to prefix
            int mk = c.IndexOf("<!DOCTYPE html>");
            if (mk != -1)
            {
                var ck = c.Substring(0, mk);
                var dk = c.Substring(mk, c.Length - mk);

                return ck + "<html>\n" +
                        "<head>\n" +
                        "    <meta name='viewport' content='width=device-width, user-scalable=no' />\n" +
                        "    <meta charset='utf-8'>\n" +
                        $"<style>body {{font-size: {e}px;color: {HexColorExtensions.ToHex(UIExtensions.GetColor("TextColor"))}}}" +
                        $"a{{color:{HexColorExtensions.ToHex(UIExtensions.GetColor("LinkColor"))}}}" +
                        $"h1{{color:{HexColorExtensions.ToHex(UIExtensions.GetColor("TitleColor"))}}}" +
                        $"h2{{color:{HexColorExtensions.ToHex(UIExtensions.GetColor("SubtitleColor"))}}}" +
                        $"footer{{color:{HexColorExtensions.ToHex(UIExtensions.GetColor("FooterColor"))}}}" +
                        $"h1{{font-size: calc({e}px + 8px)}}" +
                        $"h2{{font-size: calc({e}px + 5px)}}" +
                        $"h3{{font-size: calc({e}px + 2px)}}" +
                        $"footer{{font-size: calc({e}px - 2px)}}</style>" +
                        "</head>" +
                        "<body>" + dk;
            }

            return c;
        }

        /// <summary>
        /// Show message box
        /// </summary>
        public static async Task Show(string title, string text, string image = null, bool useLabel = false, int heightRequest = 340)
        {
            var msg = new MessagePage(title, text, image, useLabel);
            msg.showYesNo = false;
            msg.TheWebView.HeightRequest = heightRequest;
            await PopupNavigation.Instance.PushAsync(msg);
        }

        public static async Task<bool> Show(string title, string text, string yes, string no, int size = 340, bool useLabel = false)
        {
            var msg = new MessagePage(title, text, null, useLabel);
            msg.showYesNo = true;
            msg.LblYes.Text = yes;
            msg.LblNo.Text = no;
            if (size > 0)
            {
                msg.TheWebView.HeightRequest = size;
            }
            else
            {
                msg.TheWebView.HeightRequest = 340;
            }

            await PopupNavigation.Instance.PushAsync(msg);
            while (!msg.finished)
            {
                await Task.Yield();
            }

            return msg.yesNoResult;
        }

        void TheWebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            if (e.NavigationEvent == WebNavigationEvent.NewPage)
            {
                if (Device.RuntimePlatform == Device.Android || e.Url.StartsWith("http"))
                {
                    teacher.Services.ClientExtensions.OpenURL(e.Url);
                    e.Cancel = true;
                }
            }
        }

        async void TapGestureRecognizer_No_Tapped(object sender, System.EventArgs e)
        {
            yesNoResult = false;
            finished = true;
            await PopupNavigation.Instance.RemovePageAsync(this);
        }

        async void TapGestureRecognizer_Yes_Tapped(object sender, System.EventArgs e)
        {
            yesNoResult = true;
            finished = true;
            await PopupNavigation.Instance.RemovePageAsync(this);
        }
    }
}
