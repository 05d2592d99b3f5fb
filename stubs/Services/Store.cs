// Stand-in for the native store plug-in behind NativeCaller (a billing service, not rebuilt): it logs what it is
// asked and answers every purchase as not paid, through StoreKitManager.productPurchaseFailed. Only a test's
// own setting of answerPaidForTest makes it answer paid.
using UnityEngine;

public static class NativeCaller
{
    // Set by tests alone: purchases are then answered as paid.
    public static bool answerPaidForTest;

    public static void InitPayment()
    {
        Debug.Log("store: init");
    }

    public static void GetServerProductIds()
    {
        Debug.Log("store: product ids asked");
    }

    public static void BuyProduct(string productId, string md5)
    {
        Debug.Log("store: buy " + productId);
        if (answerPaidForTest)
        {
            Answer("productPurchaseAwaitingConfirmation", "{\"productId\":\"" + productId + "\"}");
        }
        else
        {
            Answer("productPurchaseFailed", "not paid");
        }
    }

    public static void TransitionFinish()
    {
        Debug.Log("store: transaction finished");
    }

    // The plug-in answers by a message to the object named StoreKitManager.
    static void Answer(string method, string value)
    {
        GameObject listener = GameObject.Find("StoreKitManager");
        if (listener != null)
        {
            listener.SendMessage(method, value);
        }
    }
}
