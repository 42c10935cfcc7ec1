// Stand-in for the Soomla billing service (Soomla.Store): it answers unpaid. Every balance is 0
// and a purchase never completes; only a test's own call raises StoreEvents.OnItemPurchased.
using System;

namespace Soomla.Store
{
    public interface IStoreAssets { }

    public class PurchasableVirtualItem
    {
        public PurchasableVirtualItem(string itemId) => ItemId = itemId;
        public string ItemId { get; }
    }

    public static class StoreEvents
    {
        public static Action OnSoomlaStoreInitialized = delegate { };
        public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
    }

    public static class SoomlaStore
    {
        public static bool Initialized { get; private set; }

        public static void Initialize(IStoreAssets storeAssets)
        {
            UnityEngine.Debug.Log("Store initialized");
            Initialized = true;
            StoreEvents.OnSoomlaStoreInitialized();
        }
    }

    public static class StoreInventory
    {
        public static int GetItemBalance(string itemId) => 0;
        public static void BuyItem(string itemId) => UnityEngine.Debug.Log("Purchase of " + itemId + " not completed");
    }
}
