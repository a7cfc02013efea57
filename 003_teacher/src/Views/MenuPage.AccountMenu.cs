/*
 * Builds the account side menu and handles its taps. The constructor fills the list with anonymous
 * items, each holding an icon key, a localized title and a route. A tap reads the route and passes
 * it to InitControl, which either starts a logout or slides the menu away and pushes the page for
 * that route. App.AccountInfo supplies the name, the picture and the privacy-policy flag that can
 * lock the list.
 */
using System;
using System.ComponentModel;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using teacher.module.Views;
using teacher.Models;
using teacher.module.Servicies;
using Newtonsoft.Json.Linq;
using teacher.libs;
using teacher.module.Models;
using teacher.libs.purchase;
using static teacher.module.Models.MsgDTO;
using System.Threading.Tasks;

namespace teacher.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MenuPage : BaseContentPage, INotifyPropertyChanged
	{
		public MenuPage()
		{
			InitializeComponent ();
			InitView();
			// The coupon route depends on the account type: parent accounts go to the parent
			// coupon page and every other type goes to the teacher one.
			this.MainMenu.ItemsSource = new[] {
				new { Icon = "MMenuSetting", Title = App.GetString(AppResource.account),Url= "parent/AccountIndexPage" },
				new { Icon = "MMenuCheck", Title = App.GetString(AppResource.price_plan), Url = "parent/PricePlanListPage" },
				new { Icon = "MMenuMyRequest", Title = App.GetString(AppResource.my_request), Url= "teacher/MyRequestIndexPage"},
                new { Icon = "MMenuCoupon", Title = App.GetString(AppResource.coupon), Url = App.AccountInfo.AccountType == CommConst.AccountType_Parent? "parent/CouponCenterPage" : "teacher/CouponCenterPage"},
				new { Icon = "MMenuBookmark", Title = App.GetString(AppResource.communitys_favorite), Url= "public/FavoriteCommunityPage"},
				new { Icon = "MMenuNotification", Title = App.GetString(AppResource.setting_page_friendly_notification), Url= "common/NotificationSettingIndexPage" },
				new { Icon = "MMenuHelp", Title = App.GetString(AppResource.help), Url= "common/HelpIndexPage" },
				new { Icon = "MMenuQuestion", Title = App.GetString(AppResource.help_list), Url= "common/HelpQuestionCommonListPage" },
                new { Icon = "MMenuSetting", Title = App.GetString(AppResource.setting), Url= "common/SettingIndexPage"},
                new { Icon = "MMenuExit", Title = App.GetString(AppResource.log_out), Url= "Logout"},
            new { Icon = "MMenuTest", Title = "bug report", Url= "common/BugReportPage"},
            };
            //プライバシーポリシー未更新のアカウントは、アプリを操作できないようにする。
            if(!App.AccountInfo.PrivacyPolicyAgreeFlag)
            {
                this.MainMenu.IsEnabled = false;
                // The callback checks the flag again, so the menu is enabled only if agreement was
                // actually recorded by the time the callback runs.
                ClassLogPrivacyPolicyAgreeLogService.AfterReady = () =>
                  {
                      if (App.AccountInfo.PrivacyPolicyAgreeFlag)
                      {
                          this.MainMenu.IsEnabled = true;
                      }
                  };
            }
        }

        private void InitView()
		{
            this.ProfileThumb.Setting(teacher.module.CommConst.IconType_Profile, App.AccountInfo.AccountType, App.AccountInfo.ProfileImageType, App.AccountInfo.ProfileImageUrl);

            this.NameLabel.Text = App.AccountInfo.AccountName;
            // Maps the image type to a native icon kind: Svg becomes the svg kind, Icon becomes
            // the custom kind, and any other value falls through to the image kind.
            NativeSetting.SetMyIcon(App.AccountInfo.ProfileImageType == teacher.module.CommConst.ProfileImageType_Svg ? Constants.profile_type_svg :
                App.AccountInfo.ProfileImageType == teacher.module.CommConst.ProfileImageType_Icon ? Constants.profile_type_custom : Constants.profile_type_image,
                Constants.GetThumbnailPictureUrl(App.AccountInfo.ProfileImageType, App.AccountInfo.ProfileImageUrl));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void Menu_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The items are anonymous types, so Url is read through dynamic binding at runtime.
            var param = (dynamic)e.Item;
            InitControl(param.Url);
        }

        private void InitControl(string url)
        {
            if (url == "Logout")
            {
                this.IsEnabled = false;
                // The page stays disabled during logout so it cannot be tapped twice. The
                // continuation re-enables it only when the task faulted, was canceled or returned
                // false. It goes through the main thread because the continuation is not
                // guaranteed to run on the UI thread.
                _ = Logout().ContinueWith(t =>
                {
                    if (t.Status != TaskStatus.RanToCompletion || !t.Result)
                    {
                        Device.BeginInvokeOnMainThread(() => this.IsEnabled = true);
                    }
                });
            }
            else
            {
                this.rightMenu.InputTransparent = false;
                // The menu slide, the page push and the backdrop fade are started without
                // awaiting, so all three run at once over about 100 ms.
                _ = this.rightMenu.TranslateTo(this.Width, 0, 100, Easing.Linear);
                _ = CommHelper.PushPageAsync(url);
                _ = this.menuBackView.FadeTo(0, 100, Easing.Linear);

            }
        }

        public async Task<bool> Logout()
        {
            string url = AppTools.CreateAppApiUrl(CommConst.Url_Logout);

            bool result = false;
            // result stays false unless GetWc invokes the callback before its task completes. In
            // that case EventBtn also runs and Logout returns true.
            await GetWebApiService.GetWc(url, (str) =>
            {
                result = true;
                this.EventBtn();
            });
            return result;
        }

        private async void HandleCloseTapped(object sender, EventArgs e)
        {
            await this.Hide();
        }

    }
}
