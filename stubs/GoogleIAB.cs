// A plain stand-in for Google Play billing: no store to connect to, and it answers unpaid. Only a
// test's own call sets paying; the listed products are this stand-in's own store list.
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase {
    public string productId;
}

public class GoogleSkuInfo {
    public string productId;
    public string price;
}

public static class GoogleIABManager {
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent;
    public static Action<GooglePurchase> purchaseSucceededEvent;
    public static Action<string, int> purchaseFailedEvent;
    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static Action<string> queryInventoryFailedEvent;
    public static Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static Action<string> consumePurchaseFailedEvent;
}

public static class GoogleIAB {
    public static bool paying;
    public static readonly Dictionary<string, string> listedPrices = new Dictionary<string, string>();
    public static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

    /// <summary>
    /// The key is ignored and neither billing event is raised here, whereas the real plugin's init
    /// connects to billing and reports through one of them.
    /// </summary>
    public static void init(string publicKey) {
    }

    public static void queryInventory(string[] skus) {
        List<GoogleSkuInfo> listed = listedPrices.Where(p => skus.Contains(p.Key))
            .Select(p => new GoogleSkuInfo { productId = p.Key, price = p.Value }).ToList();
        GoogleIABManager.queryInventorySucceededEvent?.Invoke(new List<GooglePurchase>(owned), listed);
    }

    /// <summary>
    /// Answers synchronously, inside the calling frame; the real purchase answers later.
    /// </summary>
    public static void purchaseProduct(string sku) {
        if (!paying) {
            GoogleIABManager.purchaseFailedEvent?.Invoke("User cancelled: nothing was paid for " + sku, 1);
            return;
        }
        GooglePurchase purchase = new GooglePurchase { productId = sku };
        owned.Add(purchase);
        GoogleIABManager.purchaseSucceededEvent?.Invoke(purchase);
    }

    public static void consumeProduct(string sku) {
        GooglePurchase purchase = owned.Find(p => p.productId == sku);
        if (purchase == null) {
            GoogleIABManager.consumePurchaseFailedEvent?.Invoke("Not owned: " + sku);
            return;
        }
        owned.Remove(purchase);
        GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(purchase);
    }

    /// <summary>For tests: an empty store, unpaid, and no subscriber left from an earlier scene.</summary>
    public static void reset() {
        paying = false;
        listedPrices.Clear();
        owned.Clear();
        GoogleIABManager.billingSupportedEvent = null;
        GoogleIABManager.billingNotSupportedEvent = null;
        GoogleIABManager.purchaseSucceededEvent = null;
        GoogleIABManager.purchaseFailedEvent = null;
        GoogleIABManager.queryInventorySucceededEvent = null;
        GoogleIABManager.queryInventoryFailedEvent = null;
        GoogleIABManager.consumePurchaseSucceededEvent = null;
        GoogleIABManager.consumePurchaseFailedEvent = null;
    }
}
