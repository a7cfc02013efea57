/*
 * A purchase page that keeps one `Order` across visits and drives it through a web-based payment
 * gateway. The order is restored from `Prefs` and dropped after 6 hours. The buy button asks the
 * server for payment details, creates an order, saves it as `SentToPay`, loads the payment link
 * into `Wv_pay` and may show QR codes. `CheckEvery10Sec` and `CheckOrderStatus` then poll the
 * order's status. They share the `checking` loop flag and the `canRequestStatus` request gate with
 * `OnDisappearing` and the web view handlers. Those handlers watch navigated URLs to change the
 * order status, close the page or open email and external apps.
 */
using Acr.UserDialogs;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using teacher.module.Models;
using teacher.module.Services;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace teacher.module.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InAppBuy : BaseContentPage
	{
		#region PROPERTIES

		/// <summary>
		/// Code passed to the constructor; when set it is sent as `orderCode`/`code` in the create
		/// request and appended as `scode` to gateway URLs.
		/// </summary>
		private string preOrder;
		/// <summary>
		/// Gate that keeps `CheckOrderStatus` from sending overlapping requests: it is cleared
		/// while a request runs and reopened on success, on failure and in `OnDisappearing`.
		/// </summary>
		private bool canRequestStatus;
		private OrderDetails _details;
		public OrderDetails details
		{
			get { return _details; }
			set
			{
				_details = value;
				OnPropertyChanged(nameof(details));
			}
		}

		/// <summary>
		/// Loop flag for `CheckEvery10Sec`; `CheckOrderStatus` clears it on `Finished` or
		/// `NotPayed`, as does `OnDisappearing`. While it is true, `GoBack` cancels every web view
		/// navigation.
		/// </summary>
		private bool _checking = false;
		public bool checking
		{
			get { return _checking; }
			set
			{
				_checking = value;
				OnPropertyChanged(nameof(checking));
			}
		}

		public Order order { get; set; }

		#endregion

		public InAppBuy(string scode)
		{
			InitializeComponent();
			canRequestStatus = true;

			startWV();
			Layer_Back.IsVisible = false;
			Layer_form.IsVisible = false;

			order = Prefs.Load<Order>("Order", new Order(this));
            try
            {
				// A zero `dateSaved` means the order was never stamped, so it is stamped now. An
				// older order is replaced once it is over 6 hours old: saved at 09:00 and reopened
				// at 15:30 gives 6.5 > 6, so the order is new. Ticks that `DateTime` rejects also
				// land in the catch and give a new order.
				if (order.dateSaved == 0)
				{
					order.dateSaved = DateTime.Now.Ticks;
				}
				else if ((DateTime.Now - new DateTime(order.dateSaved)).TotalHours > 6) // It's expired
				{
					order = new Order(this);
				}
            }
			catch
            {
				order = new Order(this);
			}

			// Points the order at this page instance whether it came from `Prefs` or was just
			// built.
			order.contentPage = this;

			if (!string.IsNullOrEmpty(order.email))
			{
				usrmail.Text = order.email;
				promoCode.Text = order.promo;
			}

			if (!string.IsNullOrEmpty(scode))
			{
				preOrder = scode;
			}

			BindingContext = this;

			// Resumes polling for an order that was already handed to the gateway before the page
			// was reopened.
			if (order.status == OrderStatus.SentToPay)
            {
				CheckEvery10Sec();
			}
		}

		protected override void OnDisappearing()
		{
			// Leaving the page ends the polling loop at its next flag check and reopens the
			// request gate.
			base.OnDisappearing();
			checking = false;
			canRequestStatus = true;
		}

		private async void click(object sender, EventArgs e)
		{
			// Gateway status codes 0, 1 and 3 stop the purchase before any order is created.
			details = await GetOrderDetails();

			if (details.statusCode == 0 || details.statusCode == 1 || details.statusCode == 3) // Not Approved by blockchain, please wait or select another gateway
			{
				await UserDialogs.Instance.AlertAsync(getLocal("Не одобрено блокчейном, пожалуйста подождите или выберите другой метод оплаты"), getLocal("Ошибка"), getLocal("OK"));
				return;
			}

			var create = new CreateOrderRequest()
			{
				orderId = ""
			};

			if (preOrder != null)
			{
				create.orderCode = preOrder;
				create.code = preOrder;
			}

			create.email = usrmail.Text;
			create.customerVat = CrossDeviceInfo.Current.Id;

			create.paySystem = details.currency;
			create.payCurrency = details.feeCurrency;

			string code;
			// The order code becomes a new GUID when the pay currency is WME (in any case) or when
			// the link yields a code longer than 32 characters.
			if (create.payCurrency.ToUpper() == "WME" || (GetCodeFromLink(details.link, out code) && code.Length > 32))
			{
				create.code = Guid.NewGuid().ToString();
			}

			var sr = await create.Execute();
			if (sr.result)
			{
				// A successful create replaces the old order entirely, so nothing from a previous
				// attempt is kept.
				order = new Order(this);
				order.status = OrderStatus.SentToPay;
				order.orderId = sr.data;
				order.orderCode = create.code;
				order.email = create.email;
				order.promo = promoCode.Text;
				// Prefers the fee currency and falls back to the base currency when it is empty.
				order.currency = string.IsNullOrEmpty(details.feeCurrency) ? details.currency : details.feeCurrency;
				order.amount = details.amount;

				// Saved before polling starts, so a page reopened later sees `SentToPay` in the
				// constructor and resumes checking.
				order.Save();

				Layer_form.IsVisible = false;
				startWV();

				CheckEvery10Sec();

				// The WME case shows the single QR in `center_qr`; a long code shows the dynamic
				// and the static address QR codes together.
				if (create.payCurrency.ToUpper() == "WME" && GetCodeFromLink(details.link, out code))
				{
					var query = CodeBarView.ToQRCode(code);
					BarcodeImage.Source = StaticDataService.CustomizeQR(query);
					center_qr.IsVisible = true;
				}
				else if (GetCodeFromLink(details.link, out code) && code.Length > 32)
				{
					bigDynamicQR.Source = StaticDataService.CustomizeQR(code);
					staticQR.Source = StaticDataService.CustomizeQR(details.address);
					dynamicQR.IsVisible = true;
					staticQR.IsVisible = true;
				}

				Wv_pay.Source = details.link;
			}
			else
            {
				await UserDialogs.Instance.AlertAsync(getLocal("Ошибка 998: Непредвиденная ошибка. Попробуйте повторить покупку со страницы продукта или уточнить статус в личном кабинете"), getLocal("Ошибка"), getLocal("OK"));
				return;
			}
		}

		private async void OnCopyClicked(object sender, EventArgs e)
		{
			UserDialogs.Instance.Toast("Copied");
            // Tapping the barcode copies the order code; any other sender copies the address from
            // the last fetched details.
            if (sender == BarcodeImage)
            {
				await Clipboard.SetTextAsync(order.orderCode);
				return;
            }

			await Clipboard.SetTextAsync(details.addressBtn);
		}

		private void OnBackButtonPressed(object sender, EventArgs e)
		{
			// The first press from a non-initial state only resets the status to `Initial` and
			// saves; a press in `Initial` closes the modal.
			if (order.status == OrderStatus.Initial)
			{
				Navigation.PopModalAsync();
				return;
			}

			order.status = OrderStatus.Initial;
			order.Save();
		}

		/// <summary>
		/// Each pass awaits one status check, then waits 10000 ms while `checking` stays true. A
		/// second call starts a second loop; `canRequestStatus` keeps their requests from
		/// overlapping, and both loops end when the flag drops.
		/// </summary>
		private async void CheckEvery10Sec()
		{
			checking = true;

			while (checking)
			{
				await CheckOrderStatus(); // Checks and sets checking to false if success

				if (!checking)
				{
					return;
				}
				else
                {
					await Task.Delay(10000);
				}
			}
		}

		private void GoToStudents(object sender, EventArgs e)
        {
			Layer_Back.IsVisible = false;
			Navigation.PopModalAsync();
        }

		private async Task<OrderDetails> GetOrderDetails()
        {
			OrderDetails dk;
			try
            {
				// First request: the chosen currency and blockchain, plus the locale as the
				// culture's first two letters ("en-US" gives "en", no culture gives "RU"). Any
				// exception falls back to a USD request with no blockchain or locale.
				dk = JsonConvert.DeserializeObject<OrderDetails>((new HttpClient()).GetStringAsync(StaticDataService.TveRequestUrl() +
						"/api/pay-gate/pay/starter?email=" + usrmail.Text +
						"&promoCode=" + promoCode.Text +
						"&payCurrency=" + payCurrency.SelectedItem +
						"&blockchain=" + blockchain.SelectedItem +
						"&payLocale=" + (AppResources.Culture == null ? "RU" : AppResources.Culture.Name.Substring(0, 2)) +
						"&paySystem=DASH").Result);
			}
			catch
            {
				dk = JsonConvert.DeserializeObject<OrderDetails>((new HttpClient()).GetStringAsync(StaticDataService.TveRequestUrl() +
						"/api/pay-gate/pay/starter?email=" + usrmail.Text +
						"&promoCode=" + promoCode.Text +
						"&payCurrency=" + "USD" +
						"&paySystem=DASH").Result);
			}
			// The web payment link is built from the returned `currencyBtn` and stored in both
			// `link` and `links.Link`.
			dk.links.Link = dk.link = StaticDataService.TveRequestUrl() + 
				"/api/pay-gate/pay/web?email=" + usrmail.Text +
				"&promoCode=" + promoCode.Text +
				"&payCurrency=" + dk.currencyBtn +
				(preOrder == null ? "" : "&scode=" + preOrder) +
				"&payLocale=" + (AppResources.Culture == null ? "RU" : AppResources.Culture.Name.Substring(0, 2));
			return dk;
        }

		private bool GetCodeFromLink(string link, out string code)
        {
			switch (link)
            {
				case "evercoin.pay":
					code = "";
					return true;
				case "fairpay.pay:":
					code = "";
					return true;
				case "novapay.pay:":
					code = "";
					return false;
				case "radio.app://":
					code = "";
					return true;
				case "testcoin.pay":
					code = "";
					return true;
				case "wmebitcoin:":
					code = "";
					return true;
				case "wmecashcoin":
					code = "";
					return true;
				case "wmedashcoin":
					code = "";
					return true;
				case "wmedashnoin:":
					code = "";
					return true;
				case "wmeevercoin":
					code = "";
					return true;
				case "wmeminercoin":
					code = "";
					return true;
				case "wmezcash://":
					code = "";
					return true;
				case "wmezcashcoin":
					code = "";
					return true;
			}
			if (link.Length < 32)
            {
				code = "radio.app://";
				return true;
            }
			code = null;
			return false;
        }

		private async void PasteLinkClick(object sender, EventArgs e)
		{
			var dt = (await Clipboard.GetTextAsync());
			string temp;

			// A matching clipboard link opens the order page for the resulting code and starts
			// polling. The button stays disabled for 4 s so taps cannot pile up.
			if (dt != null && GetCodeFromLink(dt, out temp))
            {
				try
				{
					pasteLink.IsEnabled = false;
					Wv_pay.Source = StaticDataService.TveRequestUrl() + "/api/orders/" + temp + "/show";
					order.orderCode = temp;
					CheckEvery10Sec();

					await Task.Delay(4000);
					pasteLink.IsEnabled = true;
				}
				catch
				{
					pasteLink.IsEnabled = true;
				}
			}
			else if (!string.IsNullOrEmpty(dt))
			{
				// For other non-empty text, the order code is taken from the current web view URL
				// by stripping the orders prefix and "/show", and the status is checked once.
				order.orderCode = Wv_pay.Source.ToString().Replace(StaticDataService.TveRequestUrl() + "/api/orders/", "").Replace("/show", "");
				await CheckOrderStatus();
				UserDialogs.Instance.ShowLoading(getLocal("Ссылка не верная, Проверяем произведен ли платеж"));
				await Task.Delay(4000);
				UserDialogs.Instance.HideLoading();
			}
			else
			{
				await UserDialogs.Instance.AlertAsync(getLocal(@"В буфере обмена пустая ссылка, скопируйте ссылку на заказ 
или 
воспользуйтесь кошельком POLING WALLET для мгновенной оплаты"), getLocal("Ссылка"), getLocal("OK"));
			}

		}

		private async void GoBack(object c, Xamarin.Forms.WebNavigatingEventArgs e)
		{
			// The URL checks below are separate ifs, not else-ifs, so one URL can trigger several
			// of them.
			if (checking)
			{
				e.Cancel = true;
				return;
			}
            if (e.Url.Contains("/api/orders/PUBLIC_TEST_gZXozaRV/buy/renew"))
			{
				n.Clear();
				Wv_pay.IsVisible = false;
				Layer_form.IsVisible = true;
			}
            // Intent URLs are cancelled in the web view; the mailto intent is still handled by the
            // next check.
            if (e.Url.Contains("intent://"))
            {
				e.Cancel = true;

			}
			// E-mail
			if (e.Url.Contains("intent://#Intent;scheme=mailto") || e.Url.Contains(StaticDataService.TveRequestUrl() + "/api/test/fairpay/email/app"))
			{
				try
				{
					// All three email fields take the same `StaticDataService.CRMKey` value.
					string email = StaticDataService.CRMKey;
					string subject = StaticDataService.CRMKey;
					string body = StaticDataService.CRMKey;

					var message = new EmailMessage
					{
						Subject = subject,
						To = new List<string>(new[] { email }),
						Body = body
					};

					await Email.ComposeAsync(message);
				}
				catch (Exception)
				{
					// Email is not supported on this device

				}
			}
            if (e.Url.Contains("/api/orders/back"))
            {
				// The gateway's back URL never loads. Instead it steps the order status: `Initial`
				// goes to currency selection and reloads the gateway muted; `GoToCurrencySelect`
				// resets to `Initial` and closes; `Finished` closes. `NotPayed` and `SentToPay`
				// only switch to currency selection, without saving or reloading.
				e.Cancel = true;

				switch(order.status)
                {
					case OrderStatus.Initial:

						order.status = OrderStatus.GoToCurrencySelect;
						order.Save();

						// `App.Current.Properties` must hold "scode", or the indexer throws here.
						Wv_pay.Source = StaticDataService.TveRequestUrl() +
						"/api/pay-gate/pay/web?email=" + order.email +
						"&promoCode=" + order.promo +
						"&mute=true" +
						(preOrder == null ? "" : "&scode=" + preOrder) +
						"&regcode=" + App.Current.Properties["scode"].ToString() +
						"&payLocale=" + (AppResources.Culture == null ? "RU" : AppResources.Culture.Name.Substring(0, 2));
						break;
                    case OrderStatus.GoToCurrencySelect:
						order.status = OrderStatus.Initial;

						Layer_Back.IsVisible = false;

						Navigation.PopModalAsync();
						break;
					case OrderStatus.Finished:
						Layer_Back.IsVisible = false;
						Navigation.PopModalAsync();
						break;
					case OrderStatus.NotPayed:
						order.status = OrderStatus.GoToCurrencySelect;
						break;
					case OrderStatus.SentToPay:
						order.status = OrderStatus.GoToCurrencySelect;
						break;
					default:
						break;

				}

            }
            // The check is case-insensitive; when the link yields a code, navigation is cancelled
            // and the code is opened in an external app or browser.
            if (e.Url.ToLower().Contains("fairpay.pay")) // Going to deeplink
            {
				// Link contains deep link to pay app
				if (GetCodeFromLink(e.Url, out string code))
                {
					e.Cancel = true;
					await Browser.OpenAsync(code, BrowserLaunchMode.External);
				}

			}
		}

		private async void FinishedNavigating(object c, Xamarin.Forms.WebNavigatedEventArgs e)
        {
			// The order page shows `Layer_Back` 2 s after it finishes loading.
			if (e.Url.Contains("showfororder"))
			{
				t.Clear();
				await Task.Delay(2000);
				Layer_Back.IsVisible = true;
				return;
			}
			// The first finished load of the email URL only records a marker and returns. A later
			// load shows the error toast, composes the success email and calls `getBack`.
			if (e.Url.Contains("/api/test/fairpay/email/"))
			{
				if (!s.Contains("Wv_pay"))
				{
					s += "Wv_pay";
					return;
				}

                UserDialogs.Instance.ShowError("Проблемы с отправкой сообщить в часную поддержку");
				t.Clear();
				s = "";
				var email = StaticDataService.CRMKey;
				var subject = StaticDataService.CRMTechnicalTopic;
				var body = $"Покупка для региона {App.Current.Properties["Country"]} c кодом регистрации {App.Current.Properties["scode"]} прошла успешно. ID курса {Constants.COURSE_IDENT}";

				var message = new EmailMessage
				{
					Subject = subject,
					To = new List<string>(new[] { email }),
					Body = body
				};

				await Email.ComposeAsync(message);
				getBack();
			}
		}

		private async Task CheckOrderStatus()
		{
            if (canRequestStatus)
            {
				try
                {
					canRequestStatus = false;
					var disp = UserDialogs.Instance.Loading("Обновление статуса заказа");

                    // The status is read by splitting the raw response on `:"` and dropping the
                    // last two characters. For example, `{"status":"Finished"}` gives the piece
                    // `Finished"}`, which becomes "Finished". Any other value leaves the status
                    // unchanged.
                    var cas = (await (new HttpClient()).GetStringAsync(StaticDataService.TveRequestUrl() + "/api/orders/" + order.orderCode)).Split(":\"")[1];
                    switch (cas.Substring(0, cas.Length - 2))
                    {
						case "NotPayed":
							order.status = OrderStatus.NotPayed;
							break;
						case "Finished":
							order.status = OrderStatus.Finished;
							break;
						default:
							break;
                    }

					disp.Dispose();
					canRequestStatus = true;
				}
				catch
                {
					canRequestStatus = true;
				}
			}

            // The status branches run even when the gate skipped the request, so they act on the
            // stored status. Both `Finished` and `NotPayed` stop polling; an unauthenticated user
            // on `Finished` gets the form back.
            if (order.status == OrderStatus.Finished)
            {
				if (!User.IsAuthenticated())
                {
					Wv_pay.IsVisible = false;
					Layer_form.IsVisible = true;
                }
				
				checking = false;

				UserDialogs.Instance.ShowLoading(getLocal("Ваш заказ оплачен, cпасибо"));
				await Task.Delay(4000);
				UserDialogs.Instance.HideLoading();
            }
            else if (order.status == OrderStatus.NotPayed)
            {
				checking = false;
				UserDialogs.Instance.ShowLoading(getLocal("Если вы оплатили заказ, пожалуйста дождитесь подтверждения из блокчейна"));
				await Task.Delay(4000);
				UserDialogs.Instance.HideLoading();
			}

			// The order is saved after every check, whatever the outcome.
			order.Save();
        }
    }
}
