/*
 * Handles the remove-ads purchase through the GoogleIAB plugin. Awake subscribes the handlers and
 * starts billing init. The billing-supported event triggers an inventory query, and an owned
 * remove-ads SKU sets GameVar.NO_ADS and saves. BuyRemoveAds and RestorePurchase show the
 * PleaseWait panel, and the success, failure and not-supported handlers hide it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class InApps : MonoBehaviour {

	public static InApps instance2;
	public GameObject BtRemoveADS;
	public GameObject RestoreSucess;
	public GameObject PurchaseCompleted;
	public GameObject PleaseWait;

	public string[] ListSkus = new string[1];
	
	public static InApps instance = null;

	void Awake()
	{
		// Set before the duplicate check, so instance2 points to the most recently awakened
		// InApps, while instance keeps the first.
		instance2 = this;
		
		if(instance)
		{
			Destroy( gameObject );
			return;
		}
		
		instance = this;

		// Google play - android
		ListSkus[0] = "com.prilara.minichase.noads";
		
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;

		Debug.Log("Initializing IAB Service");
		GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_KEY");

		DontDestroyOnLoad( gameObject );
	}

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Defaults to false, so a buy or restore requested before the billing events arrive still goes
	/// ahead.
	/// </summary>
	public static bool BillingNotSupported;
	
	public static void RestorePurchase(){

		if(!BillingNotSupported){
			instance2.PleaseWait.SetActive(true);
			// Restoring is an inventory query. queryInventorySucceededEvent then grants the flag.
			GoogleIAB.queryInventory( instance.ListSkus);
		}

	}

	public static void BuyRemoveAds(){

		if(!BillingNotSupported){
			instance2.PleaseWait.SetActive(true);
			GoogleIAB.purchaseProduct(instance.ListSkus[0]); // Android	
		}
		
	}

    void billingSupportedEvent()
    {
        Debug.Log("billingSupportedEvent");
        BillingNotSupported = false;
        GoogleIAB.queryInventory(ListSkus);
    }


    void billingNotSupportedEvent(string error)
    {
        instance2.PleaseWait.SetActive(false);
        Debug.Log("billingNotSupportedEvent: " + error);
        BillingNotSupported = true;
    }


    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        instance2.PleaseWait.SetActive(false);

        // Only the first returned purchase is compared with the SKU.
        if(purchases.Count > 0){
            if (purchases[0].productId == ListSkus[0])
            {
                instance2.RestoreSucess.SetActive(true);
                GameVar.NO_ADS = true;
                GameVar.Save();
            }
        }
    }


    void queryInventoryFailedEvent(string error)
    {
        instance2.PleaseWait.SetActive(false);
        Debug.Log("queryInventoryFailedEvent: " + error);
    }


    void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
    }


    void purchaseSucceededEvent(GooglePurchase purchase)
    {
        Debug.Log("purchaseSucceededEvent: " + purchase);

        // Only a purchase in the Purchased state for the remove-ads SKU grants the flag. The flag
        // is saved to the local file right after the product is consumed.
        if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
        {
            if (purchase.productId == "com.prilara.minichase.noads")
            {
                instance2.BtRemoveADS.SetActive(false);
                instance2.PleaseWait.SetActive(false);
                instance2.PurchaseCompleted.SetActive(true);

                Debug.Log("Inside com.prilara.minichase.noads");
                GoogleIAB.consumeProduct(ListSkus[0]);
                GameVar.NO_ADS = true;
                GameVar.Save();
			}
        }
    }


    void purchaseFailedEvent(string error, int response)
    {
        instance2.PleaseWait.SetActive(false);
        Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
    }

}
