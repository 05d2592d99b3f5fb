/*
 * Bridges in-app purchases: purchase results arrive through the public string methods, and the
 * static methods start a purchase or close a transaction through NativeCaller. A purchase awaiting
 * confirmation is finished at once, which tells the native side and asks Payment to provision it;
 * a failure logs, shows a red tip and calls Payment.OnPurchaseFailed.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 账单监听管理
/// </summary>
public class StoreKitManager : MonoBehaviour
{
	
	void Awake()
	{
		// Names the object after its class, StoreKitManager, whatever name it was created with.
		gameObject.name = GetType().ToString();
	}
	
	#region 购买成功返回的信息
	public void productPurchaseAwaitingConfirmation(string json)
	{
		Debug.Log("productPurchaseAwaitingConfirmation = " + json);
		FinishTransaction();
	}
	
	#endregion
	
	public void productPurchaseNeedRetry(string error)
	{
	}

	public void productPurchaseFailed(string error)
	{
		Debug.Log("productPurchaseFailed = " + error);
		ViewTools.ShowTips("error = " + error,Color.red);
		Payment.Instance.OnPurchaseFailed();
		
	}
	
	public void productsReceived(string json)
	{
		Debug.Log("productsReceived = " + json);
	}
	
	//获取产品信息失败
	public void productsRequestDidFail(string error)
	{
		Debug.Log("productsRequestDidFail = " + error);
		
	}
	/// <summary>
	/// 请求产品信息
	/// </summary>
	/// <param name="ids">Identifiers.</param>
	public static void RequestProducts(string[] ids)
	{
		Debug.Log("RequestProducts = "+ids.Length);
	}
	/// <summary>
	/// 发起账单购买
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public static void AddPayment(string productId)
	{
		if (!Application.isEditor)
		{
			// Outside the editor only: sends the id together with the MD5 of its bytes in the
			// system default encoding.
			string md = GameUtil.SysUtil.GetMD5(System.Text.Encoding.Default.GetBytes(productId));
			NativeCaller.BuyProduct(productId,md);
		}
	}

	//交易完成 	
	public static void FinishTransaction()
	{
		Debug.Log("Finish transaction");
		NativeCaller.TransitionFinish();
		Payment.Instance.ProvisionPurchase(string.Empty);
	}
}
