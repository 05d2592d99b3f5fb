/*
 * Builds one entry in the skin list. It instantiates the item prefab under the given parent, looks
 * up its widgets and shows the price in the first currency that has a positive cost. It then
 * schedules a 3D preview model that renders into the item's texture. Its look follows two pieces
 * of state held elsewhere: whether the skin data reports it unlocked, and whether its id equals
 * the skin module's current id. Both are refreshed through dispatcher events and centering
 * callbacks. Pressing the unlock button charges the price through ViewTools, and on success it
 * marks the data unlocked and sends a tracking message.
 */
using UnityEngine;
using System.Collections;

public class Skin_ItemModule : ILanguage
{
	/// <summary>
	/// Skin record this item shows; its table supplies the id and the three prices, while IsUnlock
	/// and SetUnlock carry the unlock state.
	/// </summary>
	private SkinDataElement  m_Data;
	public Transform m_Object;
	private CameraRenderPic m_Camera;
	//获取对象
	private UITexture picBall;				//球球旋转渲染图
	private UISprite picEquipment;			//当前选择中的装备
	private UISprite picGround_Unlock;		//解锁的时候该的底图
	private UIButton btnUnlock;				//解锁时来购买的按钮
	private UILabel lblUnlockMoney;			//解锁价格
	private UISprite picUnlockDiamond;		//显示钻石
	private UISprite picUnlockGold;		//显示金币
	private UISprite picUnlockPartner;		//显示币
	private UISprite picUnlockFrame;		//显示已选中装备
	private TweenScale tweenScale;

	public Skin_ItemModule( Transform mParent ,SkinDataElement  mData  )
	{
		Init ();
		m_Data  = mData;
		//加载资源，并且把对象付给当前脚本对象
		m_Object =  MonoBehaviour.Instantiate( Resources.Load<Transform>( "Prefab/UI/SkinItem" ) );
		m_Object.parent = mParent;
		m_Object.localScale = Vector3.one;
		//获取对象
		picBall = m_Object.FindChild( "pic_Render" ).GetComponent<UITexture>();
		picEquipment = m_Object.FindChild( "pic_Equipment" ).GetComponent<UISprite>();
		picGround_Unlock = m_Object.FindChild( "ground_Unlock" ).GetComponent<UISprite>();
		btnUnlock = m_Object.FindChild( "btn_Unlock" ).GetComponent<UIButton>();
		btnUnlock.onClick.Add( new EventDelegate( OnBtnUnlock ) );
		picUnlockGold = m_Object.FindChild( "btn_Unlock/picUnlockGold" ).GetComponent<UISprite>();
		picUnlockDiamond = m_Object.FindChild( "btn_Unlock/picUnlockDiamond" ).GetComponent<UISprite>();
		picUnlockPartner = m_Object.FindChild( "btn_Unlock/picUnlockPartner" ).GetComponent<UISprite>();
		picUnlockFrame = m_Object.FindChild( "ground_Frame" ).GetComponent<UISprite>();
		lblUnlockMoney = m_Object.FindChild( "btn_Unlock/lbl_Unlock" ).GetComponent<UILabel>();
		tweenScale = m_Object.GetComponent<TweenScale>();
		// The price is chosen in the order gold, diamond, partner, and the first positive one
		// wins: gold 0 and diamond 50 shows 50 with the diamond icon. If all three are zero, no
		// icon is activated and the label keeps its prefab text.
		if (m_Data.table.UnlockedGold > 0) {
			lblUnlockMoney.text = m_Data.table.UnlockedGold.ToString();
			picUnlockGold.gameObject.SetActive(true);
		} else if (m_Data.table.UnlockedDiamond > 0) {
			lblUnlockMoney.text = m_Data.table.UnlockedDiamond.ToString();
			picUnlockDiamond.gameObject.SetActive(true);
		} else if (m_Data.table.UnlockedPartner > 0) {
			lblUnlockMoney.text =  m_Data.table.UnlockedPartner.ToString();
			picUnlockPartner.gameObject.SetActive(true);
		}


		//刷新界面啦~
		SetUIEquipment ();
		// Both refreshes read widgets found above, so they must run after every lookup.
		SetUIUnlock ();
		RegisterEvents();
		// This class is not a MonoBehaviour, so the coroutine is handed to CoroutineManager to
		// run.
		CoroutineManager.CreateCoroutine (CoroutineManagerType.SkinUIItem,YieldShowSkin ());
	}

	IEnumerator YieldShowSkin(){
		yield return new WaitForEndOfFrame ();
		string _name = string.Empty;
		// Ids below 10 get a leading zero in the pooled model name: id 7 spawns UIBallModel_07,
		// and id 12 spawns UIBallModel_12.
		if (m_Data.table.id < 10) {
			_name = string.Format ("0{0}", m_Data.table.id);
		} else {
			_name = m_Data.table.id.ToString();
		}
		var m_model = PoolManager.instance.effectPool.DoSpawn ( string.Format( "{0}{1}","UIBallModel_",_name ), Vector3.zero, Quaternion.identity , m_Object );
		m_model.localScale = new Vector3 (65000f,65000f,65000f);
		// Each model sits 5000 units deeper per id (id 3 at z 15000), so the models of different
		// items are kept apart.
		m_model.position = new Vector3 (0, 0, 5000 * m_Data.table.id);
		m_model.GetComponent<CameraRenderPic> ().SetTexture (picBall, m_Data.table.id);
	}
	

	void RegisterEvents()
	{     
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.Refresh_SkinUnlock, OnRefresh_SkinUnlock);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.RefreshCurrSkinID, OnRefreshCurrSkinID);
	}

	void OnRefreshCurrSkinID( object mValue )
	{
		SetUIEquipment ();
	}

	void OnRefresh_SkinUnlock(object mValue)
	{
		// The payload must be a boxed int skin id; only the item with that id refreshes its lock
		// state.
		int skinId = ( int )mValue;
		if ( skinId == m_Data.table.id) {
			SetUIUnlock();
		}
	}

	void Init()
	{

	}

	void OnBtnUnlock()
	{
		//消耗金币解锁
		if (m_Data.table.UnlockedGold > 0) {
			// The price is passed negated (300 gold as -300), using the same currency order as the
			// label so the charge matches the shown price; BackUnlock receives the outcome.
			ViewTools.DoConsumption (m_Data.table.UnlockedGold * -1, CurrencyType.gold, this.BackUnlock);
		} else if (m_Data.table.UnlockedDiamond > 0) {
			ViewTools.DoConsumption (m_Data.table.UnlockedDiamond * -1, CurrencyType.diamond, this.BackUnlock);
		} else if (m_Data.table.UnlockedPartner > 0) {
			ViewTools.DoConsumption (m_Data.table.UnlockedPartner * -1, CurrencyType.partner, this.BackUnlock);
		}
	}

	//购买皮肤回调
	void BackUnlock( bool mDone ){
		if (mDone ) {
			//解锁成功
			m_Data.SetUnlock();
			UmengUtils.m_builder.SendMessageByID(GAEventType.M6_BuySkin_,m_Data.table.id.ToString());	
		}
	}

	public void OnCenterSelectObj(GameObject m_item){
		OnCenterSelect (m_item.transform);
	}

	//当前被选中啦
	public void OnCenterSelect( Transform m_item ){
		// Selection is decided by comparing object names, so item roots need distinct names for
		// only one of them to count as selected.
		bool _select = ( m_item.name == m_Object.name );
		tweenScale.Play (_select);
		//选中我啦，OMG
		if (_select) {
			SetUIUnlock ();
			//如果是已经解锁啦
			if (m_Data.IsUnlock) {
				SkinDataManager.GetSkinDataModule.CurLevelId = m_Data.table.id;
			}
		}else {
			// Unselected items hide the unlock button whether locked or not, so only the centered
			// item offers a purchase.
			btnUnlock.gameObject.SetActive(false);
		}
	}


	//刷新解锁界面
	void SetUIUnlock(){
		picUnlockFrame.gameObject.SetActive ( m_Data.IsUnlock );
		btnUnlock.gameObject.SetActive ( !m_Data.IsUnlock );
	}


	//刷新装备界面
	void SetUIEquipment(){
		var _isEquipment = ( m_Data.table.id == SkinDataManager.GetSkinDataModule.CurLevelId );
		// Plays forward for the equipped skin and backward for the others; OnCenterSelect drives
		// the same tween by selection, so whichever of the two runs last decides the scale.
		tweenScale.Play ( _isEquipment );
	}
	
	public void OnLanguageChange()
	{
	}
}
