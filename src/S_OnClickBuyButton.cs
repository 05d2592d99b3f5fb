/*
 * Hooks a UIButton's click to buy the configured product through Payment.Instance, skipping None.
 */
using UnityEngine;

public class S_OnClickBuyButton : MonoBehaviour
{
    public Payment.ProductIds productId;
    UIButton buyBtn;
    void Start()
    {
        buyBtn = GetComponent<UIButton>();
        if (buyBtn != null)
            buyBtn.onClick.Add(new EventDelegate(OnClickBuy));
    }

    void Update()
    {

    }

    void OnClickBuy()
    {
        Debug.Log(productId.ToString());
        // None is the enum's zero value, so clicks do nothing until a product is set.
        if (productId != Payment.ProductIds.None)
            Payment.Instance.ToBuyProduct(productId);
    }
}
