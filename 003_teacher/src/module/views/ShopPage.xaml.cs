/*
 * Shows a popup carousel of up to three product cards (free, full version and an optional premium
 * card), bound to `items`, and runs the purchase flows behind their buttons. The constructor
 * builds the cards from `Prefs`, `AppConfig` and `ProjectSettings` and starts two background
 * loops: one fades the background back in, the other polls premium status. On first appearance
 * `UpdateValues` loads prices and the carousel scrolls to the card that fits the user's current
 * status. `OnPushed` and `OnPopped` must be called as a pair: they add and remove the price,
 * premium and session handlers, and `OnPopped` also stops the polling loop. When `goBackAfter` was
 * requested, the page closes as soon as full version or premium becomes active.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Dispatching;
using Plugin.InAppBilling;
using localization;
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;
using Teacher.module.viewModels;
using Teacher.module.views;
using System.Collections.ObjectModel;
using System.Globalization;

namespace Teacher.module.views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ShopPage : BasePopup, INavigationHandler
{
	private SellingItem freeVersion;

	/// <summary>
	/// Its `isBuyed`, price and discount fields are rewritten later by `UpdateValues` and
	/// `HandlePriceChanged`.
	/// </summary>
	private SellingItem fullVersion;

	/// <summary>
	/// Stays null unless premium is sold or already active, so every use checks for null first.
	/// </summary>
	private SellingItem premiumVersion;

	/// <summary>
	/// True only while an Android premium payment page has been opened and premium is not yet
	/// active. It drives both the polling loop and the success alert in `HandlePremiumChanged`.
	/// </summary>
	private bool m_waitingForPremiumPayment;

	private bool m_backVisible;

	private bool m_showRestoreButton;

	private string m_betaDisclaimer;

	/// <summary>
	/// Snapshot taken at construction and set to true once premium is seen. The success alert only
	/// fires on a change from not-premium to premium.
	/// </summary>
	private bool m_savedPremiumStatus;

	/// <summary>
	/// Snapshot taken at construction. `UpdateValues` closes the page only when this status went
	/// from false to true while the page was open.
	/// </summary>
	private bool m_savedFullVersionOrPremium;

	/// <summary>
	/// Ensures the price load and auto-scroll in `OnAppearing` run once per instance, even if the
	/// page appears again.
	/// </summary>
	private bool m_initialScrolled;

	private bool m_goBackAfter;

	/// <summary>
	/// Set only by `OnPopped`. The loop reads it between iterations, so it can still finish a
	/// pending 5-second delay after being set.
	/// </summary>
	private bool m_stopWaitingForPaymentLoop;

	public bool backVisible
	{
		get
		{
			return m_backVisible;
		}
		set
		{
			m_backVisible = value;
			OnPropertyChanged("backVisible");
		}
	}

	public bool showRestoreButton
	{
		get
		{
			return m_showRestoreButton;
		}
		set
		{
			m_showRestoreButton = value;
			OnPropertyChanged("showRestoreButton");
		}
	}

	/// <summary>
	/// Set to 0 on every carousel scroll and raised back to 1 by `StartBgAnimationLoop`.
	/// </summary>
	public float bgOpacity
	{
		get
		{
			return m_bgOpacity;
		}
		set
		{
			m_bgOpacity = value;
			OnPropertyChanged("bgOpacity");
		}
	}

	public string betaDisclaimer
	{
		get
		{
			return m_betaDisclaimer;
		}
		set
		{
			m_betaDisclaimer = value;
			OnPropertyChanged("betaDisclaimer");
		}
	}

	/// <summary>
	/// The order free, full, premium matters: `OnAppearing` compares carousel positions with
	/// `IndexOf` and only scrolls forward.
	/// </summary>
	public ObservableCollection<SellingItem> items { get; set; } = new ObservableCollection<SellingItem>();

	private float m_bgOpacity = 1f;

	public ShopPage(bool goBackAfter = false)
	{
		InitializeComponent();
		// Going back is enabled only for users without full or premium. Otherwise the first status
		// event would close the page at once.
		m_goBackAfter = goBackAfter && !Prefs.IsFullVersionOrPremium();
		base.BackgroundColor = UIExtensions.GetColor("QuestionWindowBackground");
		m_savedPremiumStatus = Prefs.IsPremiumActive();
		m_savedFullVersionOrPremium = Prefs.IsFullVersionOrPremium();
		bool syncOrPremium = AppConfig.current.sync.enabled || Prefs.IsPremiumActive();
		bool invitesEnabled = AppConfig.current.sync.enabled && AppConfig.current.sync.invitesEnabled;
		bool androidCodeAllowed = isAndroid && AppConfig.current.canUseActivationCodeAndroid;
		bool iosCodeAllowed = !isAndroid && AppConfig.current.canUseActivationCodeIos;
		// The restore button always shows on non-Android platforms. On Android it shows only if
		// sync, premium, invites or an Android activation code applies.
		showRestoreButton = !isAndroid || syncOrPremium || invitesEnabled || androidCodeAllowed || iosCodeAllowed;
		backVisible = true;
		// The free tier is always marked as bought and has no `onClick`, so tapping its button
		// does nothing.
		freeVersion = new SellingItem(this)
		{
			name = "Бесплатная версия",
			duration = "Бессрочно",
			priceAfter = "Бесплатно",
			priceLoading = false,
			isBuyed = true
		};
		// Prices start empty so `UpdateValues` sees an empty `priceAfter` and switches the card
		// into its loading state.
		fullVersion = new SellingItem(this)
		{
			name = "Полная версия",
			duration = "Бессрочно",
			priceBefore = "",
			priceAfter = "",
			discontString = "",
			discontTimer = "",
			isBuyed = Prefs.IsFullVersion(),
			onClick = HandleFullVersionBuyClick
		};
		// The free card lists limits when questions are a paid feature, and lists full access
		// otherwise. The library entry is added in both cases.
		if (ProjectSettings.paidFeatures.Contains(PaidFeature.Questions))
		{
			freeVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = ProjectSettings.freeTapsCount + " вопросов",
				desc = $"Вам доступны все вопросы в режиме чтения, а также любые {ProjectSettings.freeTapsCount} вопросов в режимах изучения в качестве ознакомительного периода."
			});
			freeVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Режим Экзамена",
				desc = "Вам доступен режим Экзамена с полной базой вопросов."
			});
			freeVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Разъяснения к вопросам"
			});
		}
		else
		{
			freeVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Полная база вопросов"
			});
			freeVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Все режимы изучения"
			});
			freeVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Прогресс обучения"
			});
		}
		freeVersion.descriptionList.Add(new SellingItemDesc(this)
		{
			text = "Библиотека"
		});
		items.Add(freeVersion);
		// Built-in advantages HTML, used by both the full and premium cards when `ProjectSettings`
		// supplies none.
		string fullVersionAdvs = (ProjectSettings.fullVersionAdvantages ?? "<p>Снимаются все ограничения Бесплатной версии, в том числе в разделах:</p><p>- Топ моих ошибок</p><p>- Избранные</p><p>- Поиск по вопросам</p><p>- Просмотр похожих вопросов</p><p>- Разбор ошибок после Экзамена</p><p>- Закладки в Библиотеке и их закрепление на Главном экране</p><p>И в других!</p>");
		// With premium active, the full card gets an extra bold first entry with platform-specific
		// terms. On Android without fast buy its `desc` is empty, so tapping that entry opens no
		// dialog.
		if (Prefs.IsPremiumActive())
		{
			fullVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "С вами навсегда!",
				attr = FontAttributes.Bold,
				desc = ((DeviceInfo.Platform == DevicePlatform.Android) ? (AppConfig.current.useFastBuy ? ("<p>После покупки вам предоставляется код активации (приходит на указанный вами email), который активирует приложение в режим Полной Версии.</p><p>Активированное приложение остается таковым бессрочно, пока вы не удалите его или не очистите его данные.</p><p>Если все же удалить приложение, то его можно вновь активировать уже приобретенным ранее кодом активации - сделать это можно неограниченное количество раз, но гарантированно только в течении одного года с момента покупки, а далее будет действовать правило, приведенное выше.</p><p>Подробнее можно ознакомиться <a href='" + ApiManager.siteURL + "/terms-of-use/'> в условиях пользования</a>.</p>") : "") : "<p>Полная версия не зависит от Премиум доступа и приобретается на ваш AppleID один раз и навсегда (управляется Apple).</p>")
			});
			fullVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Без ограничений!",
				desc = fullVersionAdvs
			});
			fullVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Без рекламы"
			});
			fullVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Работает без Интернет"
			});
		}
		else
		{
			fullVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Без ограничений!",
				attr = FontAttributes.Bold,
				desc = fullVersionAdvs
			});
			fullVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Без рекламы"
			});
			fullVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Работает без Интернет"
			});
		}
		items.Add(fullVersion);
		// The card is also built when premium is already active but no longer sold, so an existing
		// subscriber still sees their status.
		if (AppConfig.current.sync.enabled && AppConfig.current.sync.sellPremium || Prefs.IsPremiumActive())
		{
			premiumVersion = new SellingItem(this)
			{
				name = "Премиум доступ",
				duration = "3 месяца",
				priceAfter = "",
				isBuyed = false,
				priceLoading = false,
				onClick = HandlePremiumVersionBuyClick
			};
			premiumVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Без ограничений!",
				desc = fullVersionAdvs,
				attr = FontAttributes.Bold
			});
			premiumVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Без рекламы"
			});
			premiumVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "Синхронизация прогресса",
				desc = "<p>Занимайтесь на том устройстве, которое сейчас под рукой!</p>\n\n<p>Прогресс обучения на сайте или в приложении будет синхронизироваться автоматически между любыми устройствами, где вы вошли в свой аккаунт.</p><p>Синхронизация прогресса происходит только в случае, если устройство подключено к Интернет.</p>"
			});
			premiumVersion.descriptionList.Add(new SellingItemDesc(this)
			{
				text = "+ Премиум доступ к\n" + ProjectSettings.getSitePunyDecoded.Replace("www.", "").Replace("http://", "").Replace("https://", ""),
				special = true,
				desc = "<p>Позволяет учиться на сайте <a href='" + ProjectSettings.getSitePunyDecoded + "'>" + ProjectSettings.getSitePunyDecoded.Replace("www.", "").Replace("http://", "").Replace("https://", "") + "</a> с Премиум доступом!</p>\n\n<p>Сайтом, в отличии от мобильного приложения, можно пользоваться на компьютере.</p>"
			});
			// Fills the expiry subtext before the card is added to the carousel.
			UpdatePremiumStatus();
			items.Add(premiumVersion);
		}
		base.BindingContext = this;
		// Both loops are async void and run for the page's lifetime: the first until `IsClosed`,
		// the second until `OnPopped`.
		StartBgAnimationLoop();
		StartWaitingForPaymentLoop();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
		// The body runs once, queued on the dispatcher. Every path awaits `UpdateValues` and then
		// waits 200 ms before choosing a target card.
		base.Dispatcher.Dispatch(async delegate
		{
			if (!m_initialScrolled)
			{
				m_initialScrolled = true;
				await UpdateValues();
				await Task.Delay(200);
				// Target choice: if the full version is bought and premium is offered, scroll to
				// premium. Otherwise, if premium is active and expires within 3 days (for example,
				// in 2 days), scroll to premium for renewal. Otherwise scroll to the full card.
				if (fullVersion.isBuyed && premiumVersion != null)
				{
					// Scrolling happens only when the carousel is left of the target. On Android,
					// after another 200 ms, the scroll is reissued if the position still differs.
					if (carouselView.Position < items.IndexOf(premiumVersion))
					{
						carouselView.ScrollTo(premiumVersion, -1, ScrollToPosition.Center, true);
					}
					if (DeviceInfo.Platform == DevicePlatform.Android)
					{
						await Task.Delay(200);
						if (carouselView.Position != items.IndexOf(premiumVersion))
						{
							carouselView.ScrollTo(premiumVersion, -1, ScrollToPosition.Center, true);
						}
					}
				}
				else
				{
					if (premiumVersion != null && Prefs.IsPremiumActive())
					{
						if (Prefs.GetAuthPremiumExpires() < DateTime.Now.AddDays(3.0))
						{
							if (carouselView.Position < items.IndexOf(premiumVersion))
							{
								carouselView.ScrollTo(premiumVersion, -1, ScrollToPosition.Center, true);
							}
							if (DeviceInfo.Platform != DevicePlatform.Android)
							{
								return;
							}
							await Task.Delay(200);
							if (carouselView.Position == items.IndexOf(premiumVersion))
							{
								return;
							}
							carouselView.ScrollTo(premiumVersion, -1, ScrollToPosition.Center, true);
							return;
						}
					}
					// Already at or past the full card: no scroll.
					if (carouselView.Position >= items.IndexOf(fullVersion))
					{
						return;
					}
					carouselView.ScrollTo(fullVersion, -1, ScrollToPosition.Center, true);
					if (DeviceInfo.Platform == DevicePlatform.Android)
					{
						await Task.Delay(200);
						if (carouselView.Position != items.IndexOf(fullVersion))
						{
							carouselView.ScrollTo(fullVersion, -1, ScrollToPosition.Center, true);
						}
					}
				}
			}
		});
	}

	private async Task UpdateValues()
	{
		// Null when the disclaimer is disabled in the sync config.
		betaDisclaimer = (AppConfig.current.sync.showDesclaimer ? AppConfig.current.sync.disclaimer : null);
		// True when the UI language's two-letter code is "ru".
		inRussia = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru";
		if (premiumVersion != null)
		{
			premiumVersion.isBuyed = Prefs.IsPremiumActive();
			// "Продлить" shows only when premium is both sold and active. Null hides the extra
			// button.
			premiumVersion.extraButtonText = ((AppConfig.current.sync.enabled && AppConfig.current.sync.sellPremium && Prefs.IsPremiumActive()) ? "Продлить" : null);
		}
		fullVersion.isBuyed = Prefs.IsFullVersion();
		// The loading state starts only when no price is shown yet. On a refresh the old price
		// stays visible while the new one loads.
		if (string.IsNullOrEmpty(fullVersion.priceAfter))
		{
			fullVersion.priceLoading = true;
			fullVersion.priceBefore = null;
			fullVersion.priceAfter = null;
		}
		// A null result leaves the card as it was: still loading on first load, or showing the
		// previous price.
		AppPrice price = await Prefs.GetFullVersionPrice(AppConfig.current.scode, false);
		if (price != null)
		{
			fullVersion.priceLoading = false;
			fullVersion.priceBefore = price.priceBefore;
			fullVersion.priceAfter = price.price;
		}
		if (premiumVersion != null)
		{
			if (string.IsNullOrEmpty(premiumVersion.priceAfter))
			{
				premiumVersion.priceLoading = true;
				premiumVersion.priceBefore = null;
				premiumVersion.priceAfter = null;
			}
			// The premium price request passes whether the user already has full or premium.
			price = await Prefs.GetPremiumPrice(Prefs.IsFullVersionOrPremium(), false);
			if (price != null)
			{
				premiumVersion.priceLoading = false;
				premiumVersion.priceBefore = price.priceBefore;
				premiumVersion.priceAfter = price.price;
			}
		}
		bool isFullOrPremium = Prefs.IsFullVersionOrPremium();
		// Closes only when full or premium became active after the page opened, going back was
		// requested, and the page is still open.
		if (isFullOrPremium && m_savedFullVersionOrPremium != isFullOrPremium && !IsClosed && m_goBackAfter)
		{
			Close();
		}
	}

	/// <summary>
	/// Handler for `PriceManager.onPriceChanged`. The discount timer and sale text are shown only
	/// in fast-buy mode and cleared otherwise.
	/// </summary>
	private void HandlePriceChanged(AppPrice price, string saleString, string counterString)
	{
		if (AppConfig.current.useFastBuy)
		{
			fullVersion.discontTimer = counterString;
			fullVersion.discontString = saleString;
		}
		else
		{
			fullVersion.discontTimer = null;
			fullVersion.discontString = null;
		}
		try
		{
			if (price != null)
			{
				if (!string.IsNullOrEmpty(price.priceBefore))
				{
					// Both prices are shown only when a sale string exists and the prices differ.
					// For example, before "500", price "300" with a sale string gives 500 then
					// 300. Without the sale string it gives only 300.
					if (!string.IsNullOrEmpty(saleString) && price.price != price.priceBefore)
					{
						// On sale with no current price, the old price is hidden and `priceAfter`
						// is set to empty.
						if (price.price == null)
						{
							fullVersion.priceBefore = null;
							fullVersion.priceAfter = "";
						}
						else
						{
							fullVersion.priceBefore = price.priceBefore;
							fullVersion.priceAfter = price.price;
							fullVersion.priceLoading = false;
						}
					}
					else
					{
						fullVersion.priceBefore = null;
						fullVersion.priceAfter = price.price;
						fullVersion.priceLoading = false;
					}
				}
				else
				{
					fullVersion.priceBefore = null;
					fullVersion.priceAfter = price.price;
					fullVersion.priceLoading = false;
				}
			}
		}
		catch
		{
			fullVersion.priceBefore = null;
			fullVersion.priceAfter = null;
			fullVersion.priceLoading = false;
		}
		finally
		{
			// Runs in every case, including a null `price` or the catch path, so the spinner never
			// stays on after a price event.
			fullVersion.priceLoading = false;
		}
	}

	private async Task ShowError(string msg)
	{
		await MainPage.DisplayAlertStatic(Locales.generic_error, msg, "OK");
	}

	private void HandleTermsClicked(object sender, EventArgs e)
	{
		CallFilter.Call(this, 1f, delegate
		{
			ClientExtensions.OpenURL(ApiManager.siteURL + "/terms-of-use/");
		});
	}

	private void HandleContactUsClicked(object sender, EventArgs e)
	{
		CallFilter.Call(this, 1f, delegate
		{
			ClientExtensions.OpenContactsUs();
		});
	}

	private void HandleBuyInternalCodeClicked(object sender, EventArgs e)
	{
		// The card comes from the tapped view's binding context, so one handler serves every card.
		// Exceptions thrown synchronously by `onClick` are reported, not rethrown.
		if (!((sender as View)?.BindingContext is SellingItem item))
		{
			return;
		}
		try
		{
			item.onClick?.Invoke();
		}
		catch (Exception ex)
		{
			ApiManager.ReportError?.Invoke("BUY ERROR", ex);
		}
	}

	private void HandleRestorePurchasesClicked(object sender, EventArgs e)
	{
		CallFilter.Call(this, 1f, delegate
		{
			new RestorePurchase().Show();
		});
	}

	private void HandleOpenMenuClicked(object sender, EventArgs e)
	{
		CallFilter.Call(this, 1f, delegate
		{
			// `Close` is dispatched to the UI thread after the `CallFilter.Call` wrapper runs.
			base.Dispatcher.Dispatch(delegate
			{
				Close();
			});
		});
	}

	private void HandleHowToBuyInRussianClicked(object sender, EventArgs e)
	{
		base.Dispatcher.Dispatch(delegate
		{
			// The built-in HTML is passed to `AppConfig.CM` together with the
			// `CustomValue.IosHowToBuyInRus` key.
			MessageWebPage.ShowDialog("Как купить в РФ?", AppConfig.CM(CustomValue.IosHowToBuyInRus, "<!DOCTYPE html><html><head></head><body>\r\n<p>\r\nДля приобретения любых приложений или услуг на iOS в РФ есть несколько способов:\r\n</p>\r\n<p>\r\n1) Пополнить баланс AppleID через баланс мобильного телефона (Apple поддерживает МТС и Билайн). \r\n</p>\r\n<p>\r\n2) Попросить друга с симкартой МТС или Билайн отправить вам подарочный баланс AppleID.\r\n</p>\r\n<p>\r\n3) Пополнить баланс AppleID с помощью гашения подарочной карты Apple. Купить можно, например, на сайте <a href='https://f.t2.ru/foreignservices/'>Теле2</a>, или с маркетплейсов.\r\n</p>\r\n<p>\r\n4) Поменять регион на зарубежный и привязать соответствующую карту этого региона.\r\n</p>\r\n<p>\r\nЕсли при нажатии Купить долго ничего не происходит, необходимо повторить попытку чуть позже или подключиться к другой сети.\r\n</p>\r\n<p>\r\nДругих способов приобрести что-либо на iOS на текущий момент, к сожалению, нет.\r\n</p>\r\n</body></html>"));
		});
	}

	private void HandleRestoreKeyClicked(object sender, EventArgs e)
	{
		CallFilter.Call(this, 1f, delegate
		{
			ClientExtensions.OpenURL(ApiManager.siteURL + "/restore");
		});
	}

	/// <summary>
	/// Subscribes to events accessed through their types. A second call without `OnPopped` would
	/// attach duplicate handlers.
	/// </summary>
	public void OnPushed()
	{
		PriceManager.onPriceChanged += HandlePriceChanged;
		Prefs.onPremiumChanged += new EventHandler(HandlePremiumChanged);
		Prefs.onSessionChanged += new EventHandler(HandleFullVersionChanged);
	}

	public void OnPopped()
	{
		PriceManager.onPriceChanged -= HandlePriceChanged;
		// Removal works with a new `EventHandler` because delegates compare equal by method and
		// target.
		Prefs.onPremiumChanged -= new EventHandler(HandlePremiumChanged);
		Prefs.onSessionChanged -= new EventHandler(HandleFullVersionChanged);
		m_stopWaitingForPaymentLoop = true;
	}

	private void CarouselViewScrolled(object sender, ItemsViewScrolledEventArgs e)
	{
		// Any scroll hides the background at once. The fade loop brings it back.
		bgOpacity = 0f;
	}

	/// <summary>
	/// Fades the background back in after a scroll hid it, for as long as the popup is open.
	/// </summary>
	private async void StartBgAnimationLoop()
	{
		// Adds 0.05 every 100 ms, so a full fade from 0 takes 20 steps, about 2 seconds.
		while (!IsClosed)
		{
			await Task.Delay(100);
			if (bgOpacity < 1f)
			{
				bgOpacity = Math.Min(1f, bgOpacity + 0.05f);
			}
		}
	}

	/// <summary>
	/// Polls premium status every 5 seconds, but only while a payment is pending. The mode is fixed
	/// by the premium status at construction. Without premium, the loop stops once premium becomes
	/// active. With premium, a renewal is detected when the expiry moves forward by more than one
	/// day. Either way the loop ends after one detection.
	/// </summary>
	private async void StartWaitingForPaymentLoop()
	{
		bool havePremiumBeforeLoop = Prefs.IsPremiumActive();
		while (!m_stopWaitingForPaymentLoop)
		{
			if (m_waitingForPremiumPayment)
			{
				if (!havePremiumBeforeLoop)
				{
					await AccountService.CheckPremiumStatus();
					// Together with the delay at the loop's end, checks in this branch happen
					// about every 10 seconds.
					await Task.Delay(5000);
					if (Prefs.IsPremiumActive())
					{
						break;
					}
				}
				else
				{
					DateTime dt = Prefs.GetAuthPremiumExpires();
					await AccountService.CheckPremiumStatus();
					// For example, if the expiry moves from the 1st to 90 days later, the
					// difference exceeds 1 day, so the renewal alert shows and the event is
					// reported.
					if ((Prefs.GetAuthPremiumExpires() - dt).TotalDays > 1.0)
					{
						MessagePage.ShowDialog("Успех!", "Премиум доступ успешно продлен!");
						ApiManager.ReportEvent?.Invoke("premium_buyed");
						break;
					}
				}
			}
			await Task.Delay(5000);
		}
	}

	private async void HandleFullVersionBuyClick()
	{
		await base.Dispatcher.DispatchAsync(async delegate
		{
			if (isAndroid && AppConfig.current.useFastBuy)
			{
				// Fast buy receives `scode` only when a discount string is showing and `scode` is
				// non-empty. Otherwise it receives null.
				await new AndroidFastBuy((!string.IsNullOrEmpty(fullVersion.discontString) && !string.IsNullOrEmpty(AppConfig.current.scode)) ? AppConfig.current.scode : null).Show();
			}
			else
			{
				await BuyFullVersion();
			}
		});
	}

	/// <summary>
	/// Buys the full version through in-app billing and returns true on success. On failure the
	/// wait popup closes after 1 second and the local is set to null, so `finally` skips it. A
	/// failure without a message shows no alert.
	/// </summary>
	public static async Task<bool> BuyFullVersion()
	{
		PleaseWaitPopup popup = null;
		try
		{
			popup = new PleaseWaitPopup(Locales.generic_please_wait);
			popup.Show();
			// The full version is bought under the `SKU_NoAds` product id.
			IapManager.Result result = await IapManager.MakePurchase(ProjectSettings.SKU_NoAds);
			if (!result.success)
			{
				if (popup != null)
				{
					await Task.Delay(1000);
					await popup.Close();
					await Task.Yield();
					popup = null;
				}
				if (string.IsNullOrEmpty(result.message))
				{
					return false;
				}
				await MainPage.DisplayAlertStatic(Locales.generic_error, result.message, "OK");
				return false;
			}
			// On success, an optional store message is shown before the activation alert. The wait
			// popup closes in `finally`, after these alerts.
			if (!string.IsNullOrEmpty(result.message))
			{
				await MainPage.DisplayAlertStatic(null, result.message, "OK");
			}
			await MainPage.DisplayAlertStatic(Locales.generic_activation_success_title, Locales.generic_activation_success, "OK");
			return true;
		}
		finally
		{
			if (popup != null)
			{
				popup.Close();
			}
		}
	}

	private async void HandlePremiumVersionBuyClick()
	{
		await base.Dispatcher.DispatchAsync(async delegate
		{
			// Logged in with premium active means a renewal. That skips the disclaimer and the
			// "already bought" stop.
			bool continueMode = AccountService.isLoggedIn && Prefs.IsPremiumActive();
			// A declined disclaimer aborts the purchase.
			if (!continueMode && AppConfig.current.sync.showDesclaimer && !string.IsNullOrEmpty(AppConfig.current.sync.disclaimer) && !(await MessageWebPage.ShowDialog("Ранний доступ", AppConfig.current.sync.disclaimer, "Принимаю", "Отмена")))
			{
				return;
			}
			if (!AccountService.isLoggedIn)
			{
				// The 100 ms pause lets the login state settle before it is checked again.
				await new LoginPage(true).Show();
				await Task.Delay(100);
				if (!AccountService.isLoggedIn)
				{
					await MainPage.DisplayAlertStatic("Необходимо войти", "Для приобретения Премиум доступа необходимо сначала войти в существующий аккаунт или создать новый.", "ОК");
					return;
				}
			}
			// Logging in can reveal an account that already has premium, so the purchase stops
			// here.
			if (!continueMode && AccountService.isLoggedIn && Prefs.IsPremiumActive())
			{
				await MainPage.DisplayAlertStatic("Уже приобретен", "Премиум доступ уже активирован на вашем аккаунте!", "ОК");
				return;
			}
			if (isAndroid && AppConfig.current.useFastBuy)
			{
				await CallFilter.Call(this, 1f, async delegate
				{
					try
					{
						AndroidPremiumBuy dlg = new AndroidPremiumBuy();
						dlg.Show();
						// Polls the dialog every 100 ms and mirrors `payUrlWasOpened` into the
						// waiting flag, so the status poller runs while payment happens in the
						// browser.
						while (!dlg.IsClosed)
						{
							m_waitingForPremiumPayment = dlg.payUrlWasOpened;
							await Task.Delay(100);
						}
						if (premiumVersion != null)
						{
							premiumVersion.showWaitingForPayment = !Prefs.IsPremiumActive() && dlg.payUrlWasOpened;
						}
						// After the dialog closes, waiting continues only if the payment page was
						// opened and premium is still inactive. The same condition drives the
						// card's waiting indicator.
						m_waitingForPremiumPayment = !Prefs.IsPremiumActive() && dlg.payUrlWasOpened;
					}
					catch
					{
						// Any failure clears waiting and offers the website account page instead.
						m_waitingForPremiumPayment = false;
						if (await MainPage.DisplayAlertStatic("Ой!", "Не удалось загрузить страницу оплаты.\n\nПожалуйста, повторите попытку или приобретите Премиум доступ на нашем сайте.", "На сайт", "Отмена"))
						{
							ClientExtensions.OpenURL(ProjectSettings.syncSiteUrl + "/account");
						}
					}
				});
				return;
			}
			PleaseWaitPopup popup = null;
			try
			{
				popup = new PleaseWaitPopup(Locales.generic_please_wait);
				popup.Show();
				await Task.Delay(1000);
				// Status captured before the purchase tells a new activation apart from a renewal.
				// A success that leaves premium inactive shows no alert.
				bool oldPrem = Prefs.IsPremiumActive();
				IapManager.Result result = await IapManager.MakePurchase(ProjectSettings.SKU_Premium);
				if (result.success)
				{
					bool isPremium = Prefs.IsPremiumActive();
					if (isPremium && isPremium != oldPrem)
					{
						ApiManager.ReportEvent?.Invoke("premium_buyed");
						await MainPage.DisplayAlertStatic("Успех!", "Премиум доступ активирован!", "Отлично");
					}
					else if (isPremium && oldPrem)
					{
						ApiManager.ReportEvent?.Invoke("premium_buyed");
						await MainPage.DisplayAlertStatic("Успех!", "Премиум доступ продлен!", "Отлично");
					}
				}
				else if (!string.IsNullOrEmpty(result.message))
				{
					await MainPage.DisplayAlertStatic("Не удалось", result.message, "ОК");
				}
				else
				{
					await MainPage.DisplayAlertStatic("Не удалось", "Не удалось завершить покупку. Пожалуйста, проверьте подключение к Интернет, затем воспользуйтесь разделом Восстановить покупки!", "ОК");
				}
			}
			finally
			{
				if (popup != null)
				{
					popup.Close();
				}
			}
		});
	}

	private void HandleItemDescriptionClick(object sender, EventArgs e)
	{
		CallFilter.Call(this, 0.5f, delegate
		{
			// Only entries with a non-empty `desc` open a dialog, which uses the entry text as its
			// title.
			if (sender is BindableObject { BindingContext: var bindingContext } && bindingContext is SellingItemDesc sellingItemDesc && !string.IsNullOrEmpty(sellingItemDesc.desc))
			{
				base.Dispatcher.Dispatch(delegate
				{
					MessageWebPage.ShowDialog(sellingItemDesc.text, sellingItemDesc.desc);
				});
			}
		});
	}

	/// <summary>
	/// Handler for `Prefs.onPremiumChanged`. The activation alert fires only while an Android
	/// payment is pending and premium was absent at opening. Prices are then refreshed, and the
	/// page may close.
	/// </summary>
	private void HandlePremiumChanged(object sender, EventArgs e)
	{
		if (Prefs.IsPremiumActive())
		{
			if (m_waitingForPremiumPayment && !m_savedPremiumStatus)
			{
				ApiManager.ReportEvent?.Invoke("premium_buyed");
				MainPage.DisplayAlertStatic(Locales.generic_activation_success_title, "Премиум доступ активирован!", "OK");
			}
			m_waitingForPremiumPayment = false;
			m_savedPremiumStatus = true;
			if (premiumVersion != null)
			{
				premiumVersion.showWaitingForPayment = false;
			}
			UpdatePremiumStatus();
		}
		base.Dispatcher.Dispatch(delegate
		{
			UpdateValues();
		});
		GoBackIfNeeded();
	}

	private void UpdatePremiumStatus()
	{
		if (premiumVersion != null)
		{
			string premiumButtonText = null;
			// A value of 0 ticks means no expiry is known. Future dates show "Активен до". Dates
			// that expired within the last 30 days show "Истек": 10 days ago shows it, 40 days ago
			// clears the subtext. Month names follow the current culture.
			DateTime dateTime = Prefs.GetAuthPremiumExpires();
			if (dateTime > new DateTime(0L))
			{
				if (dateTime > DateTime.Now)
				{
					premiumButtonText = "Активен до: " + dateTime.ToString("dd MMM yyyy");
				}
				else if (dateTime > DateTime.Now - new TimeSpan(30, 0, 0, 0))
				{
					premiumButtonText = "Истек: " + dateTime.ToString("dd MMM yyyy");
				}
			}
			else
			{
				premiumButtonText = null;
			}
			premiumVersion.buyButtonSubtext = premiumButtonText;
		}
	}

	/// <summary>
	/// Handler for `Prefs.onSessionChanged`: refreshes the cards and closes the page if going back
	/// was requested.
	/// </summary>
	private void HandleFullVersionChanged(object sender, EventArgs e)
	{
		base.Dispatcher.Dispatch(delegate
		{
			UpdateValues();
		});
		GoBackIfNeeded();
	}

	private void HandleOpenUserTerms(object sender, EventArgs e)
	{
		// Opens the same page as `HandleTermsClicked`, but without the `CallFilter.Call` wrapper.
		ClientExtensions.OpenURL(ApiManager.siteURL + "/terms-of-use/");
	}

	private async void GoBackIfNeeded()
	{
		if (Prefs.IsFullVersionOrPremium() && m_goBackAfter && !IsClosed)
		{
			// Yields so the close runs after the current event handler returns. `IsClosed` is
			// checked first, so closing via `UpdateValues` does not repeat here.
			await Task.Yield();
			Close();
		}
	}
}
