using System;
using System.Threading.Tasks;
using System.Net.Http;
using Xamarin.Essentials;
using teacher.module.Models;
using Plugin.InAppBilling;
using System.Security;
using System.Security.Cryptography;
using static System.String;

namespace teacher.module.Services
{
    public static class IAPManager
    {

			/// <summary>
			/// Get paid version price
			/// </summary>
			/// <returns>The paid version price.</returns>
			public static async Task<IapPrice> GetPaidVersionPrice()
        {
            // create a new connection to the billing service
            IInAppBilling billing = CrossInAppBilling.Current;
            try
            {
                // try to connect
                var connected = await billing.ConnectAsync(true);
                if (!connected)
                    return null;

                // Only the no-ads product is queried. Any other returned offer is ignored.
                var productIds = new[] {ProjectSettings.SKU_NoAds };
                var offers = await billing.GetProductInfoAsync(ItemType.InAppPurchase, productIds);

							foreach (var offer in offers)
                {
                    if (offer.ProductId == ProjectSettings.SKU_NoAds)
                    {
                        // MicrosPrice is whole micro-units, divided before it becomes double. For
                        // example, 4,990,000 / 1000 / 1000 gives 4, and the fraction is dropped.
                        // Use localizedPrice for display.
                        return new IapPrice {
                            purePrice = offer.MicrosPrice / 1000 / 1000,
                            localizedPrice = offer.LocalizedPrice
                        };
                    }
                }
            }
            catch (InAppBillingPurchaseException)
            {
            }
            catch (Exception ex)
            {
                // something else failed
            }
            finally
            {
                // disconnect to the billing service
                await billing.DisconnectAsync();
            }
            // Null means not connected, product not found or an error. Callers must handle it.
            return null;
        }

        public class IapPrice
        {
            public string localizedPrice;
            public double purePrice;
        }

			/// <summary>
			/// Checks if paid version purchased
			/// </summary>
			/// <returns>The if paid version purchased.</returns>
			public static async Task<bool> CheckIfPaidVersionPurchased()
			{
				//Check if not ad removed
				if (Prefs.IsFullVersion())
					return true;

				// The backend check runs only when the hook is assigned. Otherwise it goes
				// straight to the store.
				if (ApiManager.CheckPaidVersion != null)
				{
					//Check over backend
					if (await ApiManager.CheckPaidVersion(false))
						return true;
				}

				//Check over API
        IInAppBilling billing = CrossInAppBilling.Current;
				try
				{
					// try to connect
					var connected = await billing.ConnectAsync(true);
					if (!connected)
						return false;

					//--- check purchases

					var purchases = await billing.GetPurchasesAsync(ItemType.InAppPurchase);
					
						foreach (var purchase in purchases)
						{
							if (purchase.ProductId == ProjectSettings.SKU_NoAds)
							{
								// The first matching purchase decides. A pending or cancelled
								// state returns false and does not look further.
								return (purchase.State == PurchaseState.Purchased || purchase.State == PurchaseState.Restored);
							}
						}
					
				}
				catch (InAppBillingPurchaseException)
				{
				}
				catch (Exception ex)
				{
					// something else failed
				}
				finally
				{
					// disconnect to the billing service
					await billing.DisconnectAsync();
				}
				// False covers offline, no matching purchase and any store error alike.
				return false;
			}


			/// <summary>
			/// Makes the purchase.
			/// </summary>
			/// <returns>The purchase.</returns>
			/// <param name="productId">Product identifier.</param>
			public static async Task<Result> MakePurchase(string productId)
			{
            // Checked before connecting, so unsupported devices get a message without touching the
            // billing service.
            if (!CrossInAppBilling.IsSupported)
            {
                return new Result
                {
                    success = false,
                    message = "Billing is not supported"
                };
            }

            // create a new connection to the billing service
            IInAppBilling billing = null;
            try
			{
				// get the service
				billing = CrossInAppBilling.Current;

				// try to connect
				var connected = await billing.ConnectAsync(true);
				if (!connected)
				{
					//we are offline or can't connect, don't try to purchase
					return new Result
					{
						success = false,
						message = "Can't connect to market"
					};
				}

				// check for existing purchase with the product id provided
				var purchase = await billing.PurchaseAsync(productId, ItemType.InAppPurchase);

				// check if purchase was successfull
				if (purchase == null)
				{
					// not purchased, maybe canceled
					return new Result
					{
						success = false,
						message = "Couldn't connect to store"
					};
				}
				else if (purchase.State == PurchaseState.Purchased)
				{
					// Обязательно подтверждаем покупку -- иначе она отменится автоматом через некоторое время
					var ok = true;
					// Only this purchase's transaction is finalized. The Russian comment above
					// warns that an unconfirmed purchase is cancelled automatically after a while.
					var tuples = await CrossInAppBilling.Current.FinalizePurchaseAsync(new string[] { purchase.TransactionIdentifier });
						// Only an explicit false for this transaction fails the purchase. Results
						// for other ids are ignored.
						foreach (var item in tuples)
							if (item.Item1 == purchase.TransactionIdentifier && item.Item2 == false)
								ok = false;

					if (ok)
						return new Result
						{
							success = true,
							message = null
						};
					else
					{
						return new Result
						{
							success = false,
							message = "Lost connection"
						};
					}

				}
				else if (purchase.State == PurchaseState.PaymentPending)
				{
					// "Oops! The purchase is still pending"
					return new Result
					{
						success = false,
						message = "Transaction is in process"
					};
				}
				else if (purchase.State == PurchaseState.Restored)
				{
					// Any purchase with the state cannot be bought twice
					// the user needs to manage purchases of their account
					// https://developer.android.com/google/play/billing/billing_integrate.html#billing_manage_purchases
					return new Result
					{
						success = true,
						message = null
					};
				}
			}
			catch (InAppBillingPurchaseException exception)
			{
				// a special billing service exception was thrown
				string message = "";
				// Known store errors get fixed user-facing text. Anything else falls to the
				// exception's own message.
				switch (exception.PurchaseError)
				{
					case PurchaseError.AppStoreUnavailable:
						{
							message = "We couldn't connect to market,\nPlease check your internet connection";
							break;
						}
					case PurchaseError.BillingUnavailable:
						{
							message = "Billing is currently unavailable. Try again later";
							break;
						}
					case PurchaseError.PaymentInvalid:
						{
							message = "The payment is invalid. Please try again";
							break;
						}
					case PurchaseError.PaymentNotAllowed:
						{
							message = "Payments are not allowed on this device";
							break;
						}
                    default:
						{
							// Adds the help link on a new line, only when the exception message
							// itself is non-empty.
							if (!IsNullOrEmpty(exception.Message)) message = exception.Message + (!IsNullOrEmpty(exception.HelpLink) ? "\n" + exception.HelpLink : "");
							break;
						}
				}

				// Blank text becomes null so the caller can tell "no message" from a message to
				// show.
				if (IsNullOrWhiteSpace(message))
					message = null;

					ApiManager.ReportError("PurchaseError: ", exception);

				return new Result
				{
					success = false,
					message = message
				};
			}
			catch (Exception ex)
			{
					ApiManager.ReportError("PurchaseError: unknown", ex);
			}
			finally
			{
				// disconnect to the billing service
				await billing.DisconnectAsync();
			}
			// Reached after an unexpected exception, or when the purchase state matches none of
			// the handled branches. Both report failure without a message.
			return new Result
			{
				success = false,
				message = null
			};
		}

		public class Result
		{
			public bool success;
			public string message;
		}
	}
}
