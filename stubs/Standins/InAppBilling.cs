// Stand-in for Plugin.InAppBilling (the app store's billing), which is not served here. It answers
// unpaid: no purchases, and a purchase returns nothing. Only a test's own call to
// InAppBillingStandIn.GivePurchaseForTest gives it a purchase.
namespace Plugin.InAppBilling
{
    public enum ItemType { InAppPurchase, Subscription }

    public enum PurchaseError { GeneralError, UserCancelled, ItemUnavailable }

    public class InAppBillingPurchase
    {
        public string ProductId { get; set; }
        public string TransactionIdentifier { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public InAppBillingPurchaseException(PurchaseError error, string message) : base(message) => PurchaseError = error;

        public PurchaseError PurchaseError { get; }
    }

    public interface IInAppBilling
    {
        Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase);
        Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType);
        Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType);
        Task<bool> FinalizePurchaseAsync(params string[] transactionIdentifier);
        Task DisconnectAsync();
    }

    public static class CrossInAppBilling
    {
        public static IInAppBilling Current { get; } = new InAppBillingStandIn();
    }

    public class InAppBillingStandIn : IInAppBilling
    {
        static readonly List<InAppBillingPurchase> purchases = new();

        /// <summary>For tests only: the store then holds a purchase of this product.</summary>
        public static void GivePurchaseForTest(string productId) =>
            purchases.Add(new InAppBillingPurchase { ProductId = productId, TransactionIdentifier = Guid.NewGuid().ToString() });

        public static void ClearPurchasesForTest() => purchases.Clear();

        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);

        /// <summary>
        /// The item type is ignored here, so every purchase comes back for either type. The plugin
        /// asks the store for one type at a time.
        /// </summary>
        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType) =>
            Task.FromResult<IEnumerable<InAppBillingPurchase>>(purchases.ToList());

        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType) =>
            Task.FromResult(purchases.FirstOrDefault(p => p.ProductId == productId));

        public Task<bool> FinalizePurchaseAsync(params string[] transactionIdentifier) =>
            Task.FromResult(transactionIdentifier.All(id => purchases.Any(p => p.TransactionIdentifier == id)));

        public Task DisconnectAsync() => Task.CompletedTask;
    }
}
