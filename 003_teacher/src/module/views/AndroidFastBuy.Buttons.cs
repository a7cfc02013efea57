/*
 * Button handlers for the fast-buy popup, each wrapped in CallFilter.Call with this popup and 1,
 * which either show alerts on the dispatcher or open another popup. The promo-code handler picks
 * its alert from the discount fields of AppConfig.current. The buy handler marks the order as sent
 * to pay and starts waiting for payment. It then opens the payment URL built from the order's id
 * and session.
 */
using Teacher.module.extensions;
using Teacher.module.models;
using Teacher.module.services;

namespace Teacher.module.views;

public partial class AndroidFastBuy : BasePopup
{
    private void HandleTapOnPromoCode(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1, () =>
        {
            Dispatcher.Dispatch(async () =>
            {
                // There are three cases: discount text with a URL offers a button that opens the
                // URL, discount text without a URL shows a plain notice, and no discount text
                // shows the promo-code hint.
                if (!string.IsNullOrEmpty(AppConfig.current.discontString))
                {
                    if (!string.IsNullOrEmpty(AppConfig.current.discontUrl))
                    {
                        if (await DisplayAlert("Акция!", AppConfig.current.discontString, AppConfig.current.discontButton ?? "Получить", localization.Locales.generic_cancel))
                            AppConfig.current.discontUrl.OpenURL();
                    }
                    else
                    {
                        await DisplayAlert("Акция!", AppConfig.current.discontString, AppConfig.current.discontButton ?? "ОК");
                    }
                } else
                {
                    await DisplayAlert("Промокод", "Если вам известен промокод, введите его в это поле", "OK");
                }
            });
        });
    }

    private void HandleBuyCodeClicked(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1, () =>
        {
            Dispatcher.Dispatch(async () =>
                {
                    await DisplayAlert("Покупка через сайт", "Вы будете перенаправлены в браузер.\n\nНе забудьте вернуться обратно и, при необходимости, использовать приобретенный код активации в разделе Восстановить покупки.\n\nКод приходит в письме через 1-3 минуты после оплаты, может попасть в Спам!", "Хорошо");

                    // The status and the payment wait are set only after the user dismisses the
                    // notice and before the browser opens.
                    order.status = OrderStatus.SentToPay;
                    StartWaitingForPayment();

                    string.Format(ApiManager.PayOrder, order.id, order.session).OpenURL();
                });
        });
    }

    private void RestorePurchasesClicked(object sender, EventArgs e)
    {
        CallFilter.Call(this, 1, () =>
        {
            // Each accepted tap creates a fresh RestorePurchase popup.
            var popup = new RestorePurchase();
            popup.Show();
        });
    }
}
