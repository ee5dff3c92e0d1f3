// Stand-in for the Google Play billing plug-in: a plain stand-in that answers unpaid. Billing is supported,
// the inventory lists every asked product as on sale with no purchase, and a purchase fails. Only a test's
// own call to MarkOwnedByTest makes a product owned; the inventory and a purchase then report it Purchased.
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase
{
    public enum GooglePurchaseState { Purchased, Canceled, Refunded }

    public string productId;
    public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
    public string productId;
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;

    internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
    internal static void PurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
    internal static void PurchaseFailed(string reason) { purchaseFailedEvent?.Invoke(reason); }

    internal static void Reset()
    {
        billingSupportedEvent = null;
        billingNotSupportedEvent = null;
        queryInventorySucceededEvent = null;
        queryInventoryFailedEvent = null;
        purchaseSucceededEvent = null;
        purchaseFailedEvent = null;
    }
}

public static class GoogleIAB
{
    private static readonly HashSet<string> owned = new HashSet<string>();

    /// <summary>For tests only: the store now holds a paid purchase of the product.</summary>
    public static void MarkOwnedByTest(string productId)
    {
        owned.Add(productId);
    }

    public static void init(string publicKey)
    {
        GoogleIABManager.BillingSupported();
    }

    public static void queryInventory(string[] skus)
    {
        List<GooglePurchase> purchases = skus.Where(owned.Contains).Select(Purchased).ToList();
        List<GoogleSkuInfo> onSale = skus.Select(sku => new GoogleSkuInfo { productId = sku }).ToList();
        GoogleIABManager.QueryInventorySucceeded(purchases, onSale);
    }

    public static void purchaseProduct(string sku)
    {
        if (owned.Contains(sku))
        {
            GoogleIABManager.PurchaseSucceeded(Purchased(sku));
        }
        else
        {
            GoogleIABManager.PurchaseFailed("payment for " + sku + " not made");
        }
    }

    internal static void Reset()
    {
        owned.Clear();
        GoogleIABManager.Reset();
    }

    private static GooglePurchase Purchased(string sku)
    {
        return new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
    }
}
