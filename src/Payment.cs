/*
 * Runs in-app purchases through one persistent singleton that lets only one purchase be pending at
 * a time. A buy request maps the enum to a store product id through ShopManager, records it in
 * curPID, starts a 180-second timeout coroutine, calls StoreKitManager and logs an add-to-cart
 * event. ProvisionPurchase or OnPurchaseFailed clears the pending id and stops the timer, and the
 * timer clears it itself if neither arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class Payment : MonoBehaviour
{
    public static Payment Instance;
    /**
     * The product identifiers. 
     */
    public enum ProductIds
    {
        None,//0
        RemoveAD,//1
        Glod1,
        Glod2,
        Glod3,
        Dimoan1,
        Dimoan2,
        Dimoan3,
        BuyEnerg,//8
        DimoanGift,//9
    }

    private string curPID;
	bool isSendDestroy = true;
    private void Awake()
    {
        // A later copy destroys itself so Instance keeps the first object; isSendDestroy is
        // cleared only on that copy.
        if (Instance != null)
        {
			isSendDestroy = false;
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            NativeCaller.InitPayment();
            NativeCaller.GetServerProductIds();
        }


    }


    /// <summary>
    /// Calls the native payment code to start the purchase of the product associated with id.
    /// </summary>
    /// <param name='id'>
    /// Identifier.
    /// </param>
    public void ToBuyProduct(ProductIds id)
    {
        // RemoveAD is refused before any store call when ShopManager reports the ad already
        // removed.
        if (id == ProductIds.RemoveAD && ShopManager.Instance.HasRemovedID())
        {
            ViewTools.ShowTips("You've removed the ad !", Color.red);
            return;
        }

        string productId = ShopManager.Instance.GetProductId((int)id);
        Debug.Log("productId = " + productId);

        PurchaseItem(productId);
    }

    /// <summary>
    /// enter the item ID to be purchased here
    /// </summary>
    /// <param name="productID"></param>
    public void PurchaseItem(string productID)
    {
        // A non-empty curPID means a purchase is still pending, so further requests are ignored
        // until it is cleared.
        if (!string.IsNullOrEmpty(curPID))
        {
            Debug.Log("waiting purchase............. click later");
            return;
        }

        curPID = productID;
        StartCoroutine("TimerClick");

        StoreKitManager.AddPayment(productID);

 		FB.LogAppEvent(
        AppEventName.AddedToCart,
        parameters: null
		);
		UmengUtils.m_builder.SendMessageByID(GAEventType.AddToCart);

    }

    public void ProvisionPurchase(string id)
    {
		// Grants the product stored in curPID rather than the id argument, so this must run before
		// ClearOldPurchase.
		ShopManager.Instance.ToHandlePurchase(curPID);
		ClearOldPurchase();
        StopCoroutine("TimerClick");
    }

    public void OnPurchaseFailed()
    {
        ClearOldPurchase();
        StopCoroutine("TimerClick");
    }

    IEnumerator TimerClick()
    {
        yield return new WaitForSeconds(180.0f);
        ClearOldPurchase();
    }

    void ClearOldPurchase()
    {
        curPID = string.Empty;
    }
}
