/*
 * Unlocks one in-app product, extra topics, through a billing plugin. Awake attaches the event
 * handlers and then starts billing. When billing is supported, an inventory query for that one SKU
 * runs; its result restores an earlier purchase and enables buying. PurchaseExtraTopics starts a
 * purchase only after that query has listed the SKU, and a successful purchase passes the unlock
 * to the content manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPManager : MonoBehaviour
{
    private const string googlePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    private const string extraTopicsName = "extra_topics";

    public IAPContentManager iapContentManager;

    /// <summary>
    /// Becomes true only when the inventory query lists the extra-topics SKU; nothing here sets it
    /// back to false.
    /// </summary>
    private bool canPurchase;

    void Awake()
    {
        Debug.Log("initializing IAP");
        Init();
    }

    private void Init()
    {
        // Handlers are attached before init so they are already in place when initialization
        // reports back.
        GoogleIABManager.queryInventorySucceededEvent += AndroidQueryInventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent += AndroidQueryInventoryFailed;
        GoogleIABManager.billingNotSupportedEvent += AndroidBillingNotSupported;
        GoogleIABManager.billingSupportedEvent += AndroidBillingSupported;
        GoogleIABManager.purchaseFailedEvent += AndroidPurchaseFailed;
        GoogleIABManager.purchaseSucceededEvent += AndroidPurchaseSucceeded;

        GoogleIAB.init(googlePublicKey);
    }

    public void PurchaseExtraTopics()
    {
        if(canPurchase && !IAPContentManager.extraTopicsUnlocked)
        {
            GoogleIAB.purchaseProduct(extraTopicsName);
        }
    }

    /** ANDROID IAP HANDLERS **/
    void AndroidBillingSupported()
    {
        string[] skus = { extraTopicsName };
        GoogleIAB.queryInventory(skus);
    }

    void AndroidBillingNotSupported(string reason)
    {
        Debug.Log("Android billing not supported: " + reason);
    }

    void AndroidPurchaseSucceeded(GooglePurchase purchase)
    {
        Debug.Log("Android purchase succeeded: " + purchase.productId);

        // Other products, purchases not in the Purchased state, or a missing content manager all
        // skip the unlock.
        if(purchase.productId == extraTopicsName && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased &&  iapContentManager != null)
        {
            iapContentManager.SetUnlockExtraTopics(true);
        }
    }

    void AndroidPurchaseFailed(string reason)
    {
        Debug.Log("Android purchase failed: " + reason);
    }

    void AndroidQueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> i)
    {
        Debug.Log("Android query inventory succeeded");

        // Starts false, so an inventory with no Purchased extra-topics entry passes false to the
        // content manager below.
        bool canUnlock = false;

        Debug.Log("purchases:");
        foreach (GooglePurchase purchase in p)
        {
            Debug.Log(purchase.productId);
            if(purchase.productId == extraTopicsName && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                canUnlock = true;
            }
        }

        Debug.Log("skus:");
        foreach(GoogleSkuInfo sku in i)
        {
            Debug.Log(sku.productId);
            if(sku.productId == extraTopicsName)
            {
                canPurchase = true;
            }
        }

        if(iapContentManager != null)
        {
            iapContentManager.SetUnlockExtraTopics(canUnlock);
        }
        
    }

    void AndroidQueryInventoryFailed(string reason)
    {
        Debug.Log("Android query inventory failed: " + reason);
    }
}
