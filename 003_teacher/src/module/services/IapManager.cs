/*
 * Wraps Plugin.InAppBilling for store price lookup, purchasing and restoring. GetSKUPrice,
 * RestorePurchases and MakePurchase each connect CrossInAppBilling.Current when it is not
 * connected and disconnect in a finally block. A bought or restored item first goes through an
 * optional validation function: a server receipt check for the premium SKU when
 * sync.validateReceipts is on. It then goes to Consume, which consumes and finalizes the
 * transaction. For the no-ads SKU, Consume also stores the "iap" licence marker that LManager
 * accepts without a server call. MakePurchase turns every outcome and billing error into a Result
 * whose message is shown to the user.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Plugin.InAppBilling;
using Teacher.module.views;

namespace Teacher.module.services
{
    public static class IapManager
    {
        public class Result
        {
            public bool success;
            public string message;
        }

        public class IapStorePrice
        {
            public required string currencyCode;
            public required string storeLocalizedPrice;
            public double price;
        }

        /// <summary>
        /// Marks that MakePurchase is already inside a PleaseTryAgainLater retry. It is static, so
        /// it is shared across all callers.
        /// </summary>
        private static bool m_tryAgainTriggered;
        
        /// <summary>
        /// Returns fallback when no culture matches the currency code or when anything throws.
        /// </summary>
        public static string FormatPrice(double price, string currencyCode, string fallback)
        {
            try
            {
                // Takes the first specific culture whose region's ISO currency code equals
                // currencyCode. When several regions share a currency, the first one enumerated
                // decides the symbol layout.
                var culture = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                    .FirstOrDefault(c => new RegionInfo(c.Name).ISOCurrencySymbol == currencyCode);
 
                if (culture == null)
                {
                    // fallback if currency not found
                    return fallback;
                }
 
                // Example: 199.0 has no fractional part and is formatted with C0 (no decimals);
                // 2.49 is formatted with C, which uses the culture's usual decimal digits.
                if (price % 1 == 0)
                {
                    // integer price → no cents
                    return price.ToString("C0", culture);
                }
                else
                {
                    // decimal price → with cents
                    return price.ToString("C", culture);
                }
            }
            catch
            {
                return fallback;
            }
        }

        /// <summary>
        /// Returns null when the store cannot connect, when no product matches sku, or on any
        /// exception. The finally block disconnects even on those early returns.
        /// </summary>
        public async static Task<IapStorePrice> GetSKUPrice(string sku)
        {
            bool connected;
            var billing = CrossInAppBilling.Current;

            try
            {
                connected = billing.IsConnected;

                if (!connected)
                {
                    connected = await billing.ConnectAsync(true);
                }

                if (!connected)
                {
                    return null;
                }

                var products = await billing.GetProductInfoAsync(ItemType.InAppPurchase, new[] { sku });

                foreach (var product in products)
                {
                    if (product.ProductId == sku)
                    {
                        // MicrosPrice is in millionths of the currency unit, e.g. 1990000 / 1000 /
                        // 1000 = 1.99. The localized string is rebuilt with FormatPrice, and the
                        // store's own LocalizedPrice is kept as the fallback.
                        return new IapStorePrice()
                        {
                            currencyCode = product.CurrencyCode,
                            price = product.MicrosPrice / 1000.0 / 1000.0,
                            storeLocalizedPrice = FormatPrice(product.MicrosPrice / 1000.0 / 1000.0, product.CurrencyCode, product.LocalizedPrice)
                        };
                    }
                }
            }
            catch (InAppBillingPurchaseException e)
            {
                return null;
            }
            catch (Exception e)
            {
                return null;
            }
            finally
            {
                await billing.DisconnectAsync();
            }

            return null;
        }

        /// <summary>
        /// Queries ItemType.Subscription purchases. Each one in Purchased or Restored state is
        /// consumed directly, or consumed only after its validator returns Ok. Errors are
        /// swallowed, so callers get no indication of failure.
        /// </summary>
        public static async Task RestorePurchases()
        {
            bool connected;
            var billing = CrossInAppBilling.Current;

            try
            {
                connected = billing.IsConnected;

                if (!connected)
                {
                    connected = await billing.ConnectAsync(true);
                }

                if (!connected)
                {
                    return;
                }

                var purchases = (await billing.GetPurchasesAsync(ItemType.Subscription)).ToList();

                // Drops exact repeats so the same transaction is not validated and consumed twice
                // in one pass.
                FilterDuplicates(ref purchases);

                foreach (var purchase in purchases)
                {
                    if (purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.Restored)
                    {
                        // A null validator means no server check applies to this SKU, so the
                        // purchase is consumed right away.
                        var consumeAction = GetValidationFunction(purchase.ProductId);

                        if (consumeAction != null)
                        {
                            if (await consumeAction(purchase) == AccountService.ResultCodes.Ok)
                            {
                                await Consume(purchase);
                            }
                        }
                        else
                        {
                            await Consume(purchase);
                        }
                    }
                }
            }
            catch (InAppBillingPurchaseException e)
            {
            }
            catch (Exception e)
            {
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// Returns a server receipt validator only for ProjectSettings.SKU_Premium while
        /// sync.validateReceipts is on; every other case gets null. The validator returns Unknown
        /// when no account is logged in.
        /// </summary>
        private static Func<InAppBillingPurchase, Task<AccountService.ResultCodes>> GetValidationFunction(string sku)
        {
            if (AppConfig.current.sync.validateReceipts && sku == ProjectSettings.SKU_Premium)
            {
                return async (iap) =>
                {
                    if (!AccountService.isLoggedIn)
                    {
                        return AccountService.ResultCodes.Unknown;
                    }

                    var result = await AccountService.ApplyPremiumTransaction(iap.Id, iap.ProductId, iap.ConsumptionState == ConsumptionState.Consumed, 3);

                    // When the receipt belongs to another account, the purchase is consumed
                    // without applying bonuses. If that consume succeeds, the validator returns
                    // PleaseTryAgainLater, which makes MakePurchase retry once. Otherwise the user
                    // sees an alert and the InUseOnOtherAccount code is returned.
                    if (result == AccountService.ResultCodes.InUseOnOtherAccount)
                    {
                        if (await Consume(iap, false))
                        {
                            return AccountService.ResultCodes.PleaseTryAgainLater;
                        }

                        await MainPage.DisplayAlertStatic("Ошибка", "Не удалось восстановить покупку Премиум доступа на текущий аккаунт, т.к. она уже привязана на другой аккаунт.\n\nДля продолжения необходимо войти в приложении под данными аккаунта, на который ранее приобретался Премиум доступ, либо приобрести Премиум доступ на этот аккаунт.", "OK");
                    }

                    // Only on Ok is premium status refreshed from the server before the code is
                    // returned.
                    if (result == AccountService.ResultCodes.Ok)
                    {
                        await AccountService.CheckPremiumStatus();
                    }

                    return result;
                };
            }
            
            return null;
        }

        /// <summary>
        /// A Result with success false and a null message means a failure with nothing specific to
        /// show, such as a generic exception or an unhandled purchase state.
        /// </summary>
        public static async Task<Result> MakePurchase(string sku)
        {
            // The validator is looked up before the support check, so it is null for every SKU
            // except premium under receipt validation.
            var consumeAction = GetValidationFunction(sku);

            if (!CrossInAppBilling.IsSupported)
            {
                return new Result()
                {
                    success = false,
                    message = localization.Locales.iap_error_not_supported
                };
            }

            IInAppBilling billing = null;

            try
            {
                bool connected;

                billing = CrossInAppBilling.Current;

                connected = billing.IsConnected;

                if (!connected)
                {
                    connected = await billing.ConnectAsync(true);
                }

                if (!connected)
                {
                    return new Result()
                    {
                        success = false,
                        message = localization.Locales.iap_error_could_not_connect
                    };
                }

                // Make Purchase & Consume
                var purchase = await billing.PurchaseAsync(sku, ItemType.InAppPurchase, null);

                if (purchase == null)
                {
                    return new Result()
                    {
                        success = false,
                        message = localization.Locales.iap_error_failed
                    };
                }
                else
                {
                    // Any purchase state other than Purchased, PaymentPending or Restored skips
                    // these branches and reaches the generic failure Result at the end.
                    if (purchase.State == PurchaseState.Purchased)
                    {
                        if (consumeAction != null)
                        {
                            var result = await consumeAction(purchase);
                            if (result == AccountService.ResultCodes.Ok)
                            {
                                if (!await Consume(purchase))
                                {
                                    return new Result()
                                    {
                                        success = false,
                                        message = localization.Locales.iap_error_failed_finishing
                                    };
                                }
                                else
                                {
                                    return new Result()
                                    {
                                        success = true,
                                        message = null
                                    };
                                }
                            }
                            else if (result == AccountService.ResultCodes.PleaseTryAgainLater)
                            {
                                // On the first PleaseTryAgainLater, the flag is set and the whole
                                // purchase is started again. If the nested call also gets
                                // PleaseTryAgainLater, it sees the flag and returns the error
                                // Result instead of recursing. The finally block clears the flag
                                // once the nested call finishes.
                                if (!m_tryAgainTriggered)
                                {
                                    m_tryAgainTriggered = true;
                                    try
                                    {
                                        return await MakePurchase(sku);
                                    }
                                    finally
                                    {
                                        m_tryAgainTriggered = false;
                                    }
                                }

                                return new Result()
                                {
                                    success = false,
                                    message = "Не удалось инициировать покупку. Пожалуйста, попробуйте еще раз.\n\nЕсли проблема повторяется, пожалуйста, напишите нам на " + AppConfig.manifest.email
                                };
                            }
                            else if (!(await MainPage.DisplayAlertStatic("Не удалось", "Не удалось завершить покупку.\n\nПожалуйста, проверьте подключение к Интернет и повторите попытку.\n\nЛибо воспользуйтесь экраном Восстановить покупки позже.\n\nЕсли проблема повторяется, пожалуйста, напишите нам на " + AppConfig.manifest.email, "Повторить", "Восстановлю позже")))
                            {
                                return new Result()
                                {
                                    success = false,
                                    message = "Не забудьте завершить покупку на экране Мои покупки - Восстановить покупки, иначе покупка будет автоматически отменена (возвращена).\n\nЕсли проблема повторяется, пожалуйста, напишите нам на " + AppConfig.manifest.email
                                };
                            }

                            // Reached when validation returned another non-Ok code and the alert
                            // returned true. This restart has no flag guard, so it repeats for as
                            // long as the user keeps choosing to retry.
                            return await MakePurchase(sku);
                        }
                        else if (!await Consume(purchase))
                        {
                            return new Result()
                            {
                                success = false,
                                message = localization.Locales.iap_error_failed_finishing
                            };
                        }
                        else
                        {
                            return new Result()
                            {
                                success = true,
                                message = null
                            };
                        }
                    }
                    else if (purchase.State == PurchaseState.PaymentPending)
                    {
                        // Ожидается подтверждение платежа
                        return new Result()
                        {
                            success = false,
                            message = localization.Locales.iap_error_processing_payment
                        };
                    }
                    else if (purchase.State == PurchaseState.Restored)
                    {
                        // A Restored state counts as success here and is not consumed in this
                        // method.
                        return new Result()
                        {
                            success = true,
                            message = localization.Locales.generic_will_be_restored
                        };
                    }
                }
            }
            catch (InAppBillingPurchaseException e)
            {
                string msg = string.Empty;

                // Store error codes become user messages. PaymentInvalid and unrecognized codes
                // are also sent to ApiManager.ReportError.
                switch (e.PurchaseError)
                {
                    case PurchaseError.AppStoreUnavailable: msg = localization.Locales.iap_error_could_not_connect + " /e02"; break;
                    case PurchaseError.BillingUnavailable: msg = localization.Locales.iap_error_could_not_connect + " /e03"; break;
                    case PurchaseError.PaymentInvalid: msg = localization.Locales.iap_error_failed_finishing + " /e04"; ApiManager.ReportError?.Invoke("PURCHASE_ERROR", e); break;
                    case PurchaseError.PaymentNotAllowed: msg = localization.Locales.iap_error_payments_unavailable; break;
                    case PurchaseError.UserCancelled: msg = "Покупка была отменена."; break;
                    default:
                        {
                            if (!string.IsNullOrEmpty(e.Message))
                            {
                                // For unrecognized codes the exception message is used, with
                                // HelpLink appended after ". " when present.
                                msg = e.Message + (!string.IsNullOrEmpty(e.HelpLink) ? ". " + e.HelpLink : "");
                            }

                            ApiManager.ReportError?.Invoke("PURCHASE_ERROR", e);
                        }
                        break;
                }

                // An empty or whitespace message becomes null, so callers treat it the same as a
                // failure with nothing to show.
                if (string.IsNullOrWhiteSpace(msg))
                {
                    msg = null;
                }

                return new Result()
                {
                    success = false,
                    message = msg
                };
            }
            catch (Exception e)
            {
                // A cancellation that arrives as a generic exception is not reported. The method
                // then falls through to the final failure Result.
                if (!e.ToString().Contains("UserCancelled"))
                {
                    ApiManager.ReportError?.Invoke("PURCHASE_ERROR", e);
                }
            }
            finally
            {
                // Disconnect errors are swallowed so they cannot replace the Result already being
                // returned.
                try
                {
                    if (billing != null)
                    {
                        await billing.DisconnectAsync();
                    }
                }
                catch (Exception e)
                {
                }
            }

            return new Result()
            {
                success = false,
                message = null
            };
        }

        /// <summary>
        /// Returns false for any purchase not in Purchased or Restored state. applyBonuses false
        /// skips the licence marker, which is how the other-account path consumes without granting
        /// no-ads.
        /// </summary>
        private static async Task<bool> Consume(InAppBillingPurchase purchase, bool applyBonuses = true)
        {
            if (purchase.State != PurchaseState.Purchased && purchase.State != PurchaseState.Restored)
            {
                return false;
            }
            
            // Buying the no-ads SKU stores "iap" as both L and session.
            // LManager.ValidateActivation returns true for that session without contacting the
            // server.
            if (applyBonuses && purchase.ProductId == ProjectSettings.SKU_NoAds)
            {
                Prefs.SetL("iap");
                Prefs.SetSession("iap");
            }

            // Only a purchase the store reports as not yet consumed is consumed; one that is
            // already consumed goes straight to finalization.
            if (purchase.ConsumptionState == ConsumptionState.NoYetConsumed)
            {
                await CrossInAppBilling.Current.ConsumePurchaseAsync(purchase.ProductId, purchase.TransactionIdentifier);
            }
            
            // Finalization is by transaction id. A failed entry for this transaction makes the
            // method return false unless the iOS fallback below succeeds.
            var res = await CrossInAppBilling.Current.FinalizePurchaseAsync(new[] { purchase.TransactionIdentifier });

            foreach (var tpl in res)
            {
                var TransactionId = tpl.Item1;
                var Success = tpl.Item2;

                if (TransactionId == purchase.TransactionIdentifier && !Success)
                {
                    // On iOS a failed finalization is retried by product id. A successful entry
                    // for this product counts as success.
                    if (DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        var res_by_prod_id = await CrossInAppBilling.Current.FinalizePurchaseOfProductAsync(new[] { purchase.ProductId });

                        foreach (var tpl2 in res_by_prod_id)
                        {
                            var ProductId = tpl2.Item1;
                            var Success2 = tpl2.Item2;

                            if (ProductId == purchase.ProductId && Success2)
                            {
                                return true;
                            }
                        }
                    }

                    return false;
                }
            }

            // Also reached when the finalize result contains no entry for this transaction.
            return true;
        }

        private static void FilterDuplicates(ref List<InAppBillingPurchase> dataList)
        {
            // Keeps the first purchase of each group whose eight listed fields are all equal.
            // Entries that differ in any one field, even only the transaction date, are all kept.
            // The ref parameter replaces the caller's list.
            dataList = dataList.GroupBy(d => new { d.Id, d.OriginalTransactionIdentifier, d.ProductId, d.PurchaseToken, d.State, d.ConsumptionState, d.TransactionIdentifier, d.TransactionDateUtc }).Select(g => g.First()).ToList();
        }
    }
}
