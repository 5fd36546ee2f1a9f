// Stand-in for the Unibill billing library: no store here. It registers the products and is ready at once; every
// purchase fails as declined and a restore restores nothing. Only a test's own call (Approve) makes a purchase succeed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Unibill
{
    public enum PurchaseType { Consumable, NonConsumable, Subscription }
    public enum UnibillState { SUCCESS, SUCCESS_WITH_ERRORS, CRITICAL_ERROR }
    public enum PurchaseFailureReason { UNKNOWN, ITEM_UNAVAILABLE, BILLER_NOT_READY, DUPLICATE_TRANSACTION, PAYMENT_DECLINED, USER_CANCELLED }

    public class ProductDefinition
    {
        public string PlatformSpecificId;
        public ProductDefinition(string Id, PurchaseType Type) { PlatformSpecificId = Id; }
    }

    public class PurchasableItem
    {
        public string Id;
        public string localizedPriceString = string.Empty;
    }

    public class PurchaseFailedEvent
    {
        public PurchaseFailureReason Reason;
        public PurchaseFailedEvent(PurchaseFailureReason Why) { Reason = Why; }
    }

    public static class Unibiller
    {
        public static event Action<PurchasableItem> onPurchaseComplete;
        public static event Action<PurchaseFailedEvent> onPurchaseFailed;
        public static event Action<bool> onTransactionsRestored;
        public static event Action<UnibillState> onBillerReady;
        static Dictionary<string, PurchasableItem> Items = new Dictionary<string, PurchasableItem>();
        static string Approved;

        public static void Initialise(List<ProductDefinition> Products)
        {
            Items.Clear();
            foreach (var Product in Products) Items[Product.PlatformSpecificId] = new PurchasableItem { Id = Product.PlatformSpecificId };
            onBillerReady?.Invoke(UnibillState.SUCCESS);
        }

        public static PurchasableItem GetPurchasableItemById(string Id)
        {
            PurchasableItem Item;
            return Items.TryGetValue(Id, out Item) ? Item : null;
        }

        // For tests only: the next purchase of this product goes through.
        public static void Approve(string Id) { Approved = Id; }

        public static void initiatePurchase(string Id, string Payload)
        {
            Engine.Report("Unibill: purchase " + Id);
            var Item = GetPurchasableItemById(Id) ?? new PurchasableItem { Id = Id };
            if (Approved == Id) { Approved = null; onPurchaseComplete?.Invoke(Item); }
            else onPurchaseFailed?.Invoke(new PurchaseFailedEvent(GetPurchasableItemById(Id) == null ? PurchaseFailureReason.ITEM_UNAVAILABLE : PurchaseFailureReason.PAYMENT_DECLINED));
        }

        public static void restoreTransactions()
        {
            Engine.Report("Unibill: restore");
            onTransactionsRestored?.Invoke(false);
        }

        // Drops the listeners, as a new run of the game starts without them.
        public static void Reset() { onPurchaseComplete = null; onPurchaseFailed = null; onTransactionsRestored = null; onBillerReady = null; Approved = null; }
    }
}
