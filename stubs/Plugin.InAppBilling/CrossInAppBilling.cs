// Stand-in for Plugin.InAppBilling (not served here): only the members this app calls.
// No store is reachable here: it knows no products, and the only purchases it has are the ones
// a test adds through CrossInAppBilling.TestOnly_AddPurchase. Buying anything else fails with
// PurchaseError.BillingUnavailable, so the app stays unpaid.
namespace Plugin.InAppBilling;

public enum ItemType { InAppPurchase, Subscription }

public enum PurchaseState { Purchased, Restored, PaymentPending }

public enum ConsumptionState { NoYetConsumed, Consumed }

public enum PurchaseError { AppStoreUnavailable, BillingUnavailable, PaymentInvalid, PaymentNotAllowed, UserCancelled }

public class InAppBillingPurchaseException : Exception
{
    public InAppBillingPurchaseException(PurchaseError error, string message = null) : base(message ?? error.ToString())
        => PurchaseError = error;

    public PurchaseError PurchaseError { get; }
}

public class InAppBillingProduct
{
    public string ProductId { get; set; }
    public string LocalizedPrice { get; set; }
    public string CurrencyCode { get; set; }
    public long MicrosPrice { get; set; }
}

public class InAppBillingPurchase
{
    public string Id { get; set; }
    public string ProductId { get; set; }
    public PurchaseState State { get; set; }
    public ConsumptionState ConsumptionState { get; set; }
    public string TransactionIdentifier { get; set; }
    public string OriginalTransactionIdentifier { get; set; }
    public string PurchaseToken { get; set; }
    public DateTime TransactionDateUtc { get; set; }
}

public interface IInAppBilling
{
    bool IsConnected { get; }
    Task<bool> ConnectAsync(bool enablePendingPurchases = true);
    Task DisconnectAsync();
    Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds);
    Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
    Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null);
    Task<bool> ConsumePurchaseAsync(string productId, string transactionIdentifier);
    Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseAsync(params string[] transactionIdentifiers);
    Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseOfProductAsync(params string[] productIds);
}

public static class CrossInAppBilling
{
    private static readonly List<InAppBillingPurchase> s_purchases = new();

    /// <summary>
    /// This is always true here; the plugin reports false on platforms it has no implementation
    /// for.
    /// </summary>
    public static bool IsSupported => true;

    public static IInAppBilling Current { get; } = new OfflineBilling();

    /// <summary>For tests only: makes the store own <paramref name="purchase"/>.</summary>
    public static void TestOnly_AddPurchase(InAppBillingPurchase purchase)
    {
        lock (s_purchases) s_purchases.Add(purchase);
    }

    /// <summary>For tests only: the store owns nothing again.</summary>
    public static void TestOnly_ClearPurchases()
    {
        lock (s_purchases) s_purchases.Clear();
    }

    private static InAppBillingPurchase[] Find(Func<InAppBillingPurchase, bool> match)
    {
        lock (s_purchases) return s_purchases.Where(match).ToArray();
    }

    private sealed class OfflineBilling : IInAppBilling
    {
        public bool IsConnected { get; private set; }

        /// <summary>
        /// Connecting always succeeds without any store.
        /// </summary>
        public Task<bool> ConnectAsync(bool enablePendingPurchases = true) => Task.FromResult(IsConnected = true);

        public Task DisconnectAsync()
        {
            IsConnected = false;
            return Task.CompletedTask;
        }

        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
            => Task.FromResult(Enumerable.Empty<InAppBillingProduct>());

        /// <summary>
        /// itemType is ignored: every test purchase comes back, whether it is an in-app purchase or
        /// a subscription.
        /// </summary>
        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
            => Task.FromResult<IEnumerable<InAppBillingPurchase>>(Find(p => true));

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string obfuscatedAccountId = null)
        {
            var owned = Find(p => p.ProductId == productId).FirstOrDefault();
            return owned != null ? Task.FromResult(owned)
                : Task.FromException<InAppBillingPurchase>(new InAppBillingPurchaseException(PurchaseError.BillingUnavailable));
        }

        /// <summary>
        /// Consuming only flags matching test purchases as Consumed; they stay in the list, so
        /// GetPurchasesAsync and PurchaseAsync still return them.
        /// </summary>
        public Task<bool> ConsumePurchaseAsync(string productId, string transactionIdentifier)
        {
            var found = Find(p => p.ProductId == productId && p.TransactionIdentifier == transactionIdentifier);
            foreach (var p in found) p.ConsumptionState = ConsumptionState.Consumed;
            return Task.FromResult(found.Length > 0);
        }

        /// <summary>
        /// Nothing is acknowledged: an id counts as a success only if some test purchase has it as
        /// its transaction identifier.
        /// </summary>
        public Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseAsync(params string[] transactionIdentifiers)
            => Task.FromResult(transactionIdentifiers.Select(id => (id, Find(p => p.TransactionIdentifier == id).Length > 0)));

        public Task<IEnumerable<(string Id, bool Success)>> FinalizePurchaseOfProductAsync(params string[] productIds)
            => Task.FromResult(productIds.Select(id => (id, Find(p => p.ProductId == id).Length > 0)));
    }
}
