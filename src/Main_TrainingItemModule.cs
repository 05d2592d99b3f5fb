/*
 * One entry in the training level list. The constructor instantiates the TrainingItem prefab under
 * the given parent, finds its child widgets by path, and binds the entry to a TrainingDataElement.
 * It listens on the global EventDispatcher: TrainingViewOpen with true refreshes the unlock and
 * clear state, and Refresh_TrainingUnlock refreshes only the item whose id matches. OnCenterSelect
 * picks sprites for the four combinations of selected and unlocked and plays the scale tween. The
 * enter button sends TrainingClick with this item's data.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 训练模式 训练物品脚本
/// </summary>
public class Main_TrainingItemModule : ILanguage
{
	/// <summary>
	/// Root of this item's instantiated prefab; its name is compared with the centered object's
	/// name to decide selection.
	/// </summary>
	public Transform m_Object;		     //该UI本身
	private UILabel lblID;		//物品ID
	private UISprite picClear;		//是否完成界面UI
	private UISprite picUnlock;		//解锁图片
	private UISprite fillProgress;	//进度条图片
	private UIButton btnTrainingItem;		//训练物体背景按钮

	private TrainingDataElement m_Data; //物品数据
	private TweenPosition tweenPosClear;
	private TweenScale tweenScalClear;
	private Transform m_Center;	//物品容器
	private TweenScale tweenScaleItem;		//物品中心缩放效果
	private UISprite picLine;		//地面中线
	private UISprite picGroundLeft;		//左地面
	private UISprite picGroundRight;		//右地面
	private UILabel lblBtnUnlock;		//按钮进入显示
	private UILabel lbl_Name;		//显示的名字
	private UIButton btn_UnlockEnter;		//进入按钮
	private UISprite pic_BtnUnlockEnter;		//进入按钮背景
	private UISprite pic_UnlockEnter;		//进入按钮背景
	private UISprite pic_GroundLock;		//进入按钮背景
	/// <summary>
	/// Last result of OnCenterSelect, reused when an unlock refresh redraws the item.
	/// </summary>
	private bool isSelected = false;		//是否选中
	private string fieldUnlockTrue = "pic_groundWhite";
	private string fieldUnlockFalse = "pic_groundBlack";
	/// <summary>
	/// In UIShow, the Color names go to the two ground halves and the Tile names to the item. For
	/// example, selected and unlocked picks ground_Color2 and ground_Tile2, while unselected and
	/// locked picks ground_Color3 and ground_Tile3.
	/// </summary>
	private string fieldUnlockGround = "ground_Color1";
	private string fieldUnlockSelectGround = "ground_Color2";
	private string fieldGround = "ground_Color3";
	private string fieldGroundSelectGround = "ground_Color4";
	private string fieldUnlockItem = "ground_Tile1";
	private string fieldUnlockSelectItem = "ground_Tile2";
	private string fieldItem = "ground_Tile3";
	private string fieldSelectItem = "ground_Tile4";
	private string fieldClear = "pic_Clear";
	private string fieldNoClear = "pic_NoClear";
	private string field_BtnUnlockEnterYes = "btn_Unlock";
	private string field_BtnUnlockEnterNo = "btn_Unlock-2";
	public Main_TrainingItemModule (Transform mParent, TrainingDataElement mData, Transform mCenter)
	{

		Init ();
		m_Data = mData;
		m_Center = mCenter;
		
		// Loaded with Resources.Load directly; each Find below throws NullReferenceException if
		// the prefab lacks that child path.
		this.m_Object = GameObject.Instantiate (Resources.Load<Transform> ("Prefab/UI/TrainingItem"));
		m_Object.parent = mParent;
		m_Object.localScale = Vector3.one;
		m_Object.localPosition = Vector3.zero;
		lblID = m_Object.Find ("groupItem/lbl_ID").GetComponent<UILabel> ();
		SetLblID ();
		picClear = m_Object.Find ("groupItem/pic_Clear").GetComponent<UISprite> ();
		tweenPosClear = picClear.gameObject.GetComponent<TweenPosition> ();
		tweenScalClear = picClear.gameObject.GetComponent<TweenScale> ();
		tweenPosClear.onFinished.Add (new EventDelegate (OnFinishPlayClear));

		tweenScaleItem = m_Object.Find ("groupItem").GetComponent<TweenScale> ();
		picUnlock = m_Object.Find ("groupItem").GetComponent<UISprite> ();
		fillProgress = m_Object.Find ("groupItem/fill_Progress").GetComponent<UISprite> ();
		picGroundLeft = m_Object.Find ("groupItem/groundLeft").GetComponent<UISprite> ();
		picGroundRight = m_Object.Find ("groupItem/groundRight").GetComponent<UISprite> ();
		lblBtnUnlock = m_Object.Find ("btn_UnlockEnter/lblBtnUnlock").GetComponent<UILabel> ();

		lbl_Name = m_Object.Find ("groupItem/lbl_Name").GetComponent<UILabel> ();
		// Shows Level.3, for example, for table id 3.
		lbl_Name.text = string.Format ("Level.{0}", m_Data.table.id);
		pic_BtnUnlockEnter = m_Object.Find ("btn_UnlockEnter").GetComponent<UISprite> ();
		btn_UnlockEnter = m_Object.Find ("btn_UnlockEnter").GetComponent<UIButton> ();
		btn_UnlockEnter.onClick.Add (new EventDelegate (OnBtnClick));
		pic_UnlockEnter = m_Object.Find ("btn_UnlockEnter/pic_UnlockEnter").GetComponent<UISprite> ();
		pic_GroundLock = m_Object.Find ("groupItem/pic_lock").GetComponent<UISprite> ();
		btnTrainingItem = m_Object.GetComponent<UIButton> ();
	}

	//语言切换
	public void OnLanguageChange()
	{
		
	}

	void Init ()
	{
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.TrainingViewOpen, OnOpen);
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.Refresh_TrainingUnlock, OnRefresh_TrainingUnlock);
	}

	void OnBtnUnlockEnter ()
	{
	}

	/// <summary>
	/// 设置 模式 详细信息 ID 显示
	/// </summary>
	void SetLblID ()
	{
		lblID.text = m_Data.table.id.ToString ();
		lblID.color = m_Data.IsUnlock ? Color.white : Color.white;
	}

	//接受解锁表现效果后的数值
	void OnRefresh_TrainingUnlock (object mData)
	{
		TrainingDataElement tempData = mData as TrainingDataElement;
		// The payload must be a TrainingDataElement. Every item hears this trigger, so only the
		// one with the same table id reacts.
		if (tempData.table.id == m_Data.table.id)
		{
			if (tempData.IsUnlock)
			{
				//播放UI解锁效果
				if (!m_Data.AlreadyPlayUnlock)
				{
					//执行解锁操作
					m_Data.SetAlreadyUnlock ();
					// SetAlreadyUnlock marks on the data that the unlock has been seen, so later
					// refreshes take the other branch; both branches redraw the same way.
					HandlerRefreshUnlock (true);
				} else
				{
					//不播放 UI解锁效果
					HandlerRefreshUnlock (true);
				}
			} else
			{
				HandlerRefreshUnlock (false);
			}

		}
	}
	private void HandlerRefreshUnlock (bool mUnlock)
	{
		//Set LblID Number
		SetLblID ();
		// Redraws with the current selection, so an unlock that arrives while this item is
		// centered updates the Enter button at once.
		UIShow (isSelected);
	}

	private void OnRefresh_Progress (object mData)
	{
		// The payload must be a boxed float. A value of 1 or more counts as cleared; 0.99, for
		// example, keeps pic_NoClear.
		float progress = (float)mData;
		if (progress >= 1)
		{
			//第一前置条件,已经解锁
			picClear.spriteName = fieldClear;
			//播放 拿到钻石的UI 效果
			if (!m_Data.AlreadyPlayClear)
			{
				// The clear tween plays once per data element, because SetAlreadyClear marks it
				// and later opens only set the sprite.
				tweenScalClear.ResetToBeginning ();
				tweenScalClear.PlayForward ();

				m_Data.SetAlreadyClear ();
			}

		} else
		{
			picClear.spriteName = fieldNoClear;
		}
	}

	private void OnFinishPlayClear ()
	{
	}

	private void OnOpen (object mData)
	{
		// The payload must be a boxed bool; false leaves the item unchanged.
		bool isActive = (bool)mData;
		if (isActive)
		{
			// Passes the item's own data, which always matches its own id, so this forces a
			// redraw.
			OnRefresh_TrainingUnlock (m_Data);
			OnRefresh_Progress (m_Data.Progress);
		}
	}

	private void OnBtnClick ()
	{
		EventDispatcher.Instance.InvokeTrigger (EventNameList.TrainingClick, m_Data);
	}

	/// <summary>
	/// 该模式被选中 触发的效果
	/// </summary>
	/// <param name="m_item">选中的物品</param>
	public void OnCenterSelectObj (GameObject m_item)
	{
		// OnCenterSelect selects by name equality, so items need distinct object names. Play(true)
		// runs the scale tween forward for the selected item, and Play(false) runs it back for the
		// others.
		OnCenterSelect (m_item.transform);
	}

	/// <summary>
	/// 该模式被选中 触发的效果
	/// </summary>
	/// <param name="m_item">选中的物品</param>
	public void OnCenterSelect (Transform m_item)
	{
		//当前设为选中状态
		isSelected = m_item.name == m_Object.name;
		//UI状态刷新
		UIShow (isSelected);
		//缩放 效果
		tweenScaleItem.Play(isSelected);
	}

	private void SetGroundLine (Transform m_item)
	{
		bool Left = false;
		// Reads each item's position in the list from the start view's training view. If either
		// item is missing from that map, Left stays false.
		Dictionary<Transform, int> tempDic = Singleton<ViewModuleManager>.GetSingleton().GetViewModule<GameNewStartViewModule> (ViewNames.GAME_START_VIEW).TrainingView.DicItem;
		//UI 选中自身 处理
		if (m_item.name == m_Object.name)
		{
			Left = true;
		} else if (tempDic.ContainsKey (m_item) && tempDic.ContainsKey (m_Object))
		{
			int tempChoiceID = tempDic [m_item];
			int tempMyID = tempDic [m_Object];
			// Left is true for the item itself and for items at or after the selected index: with
			// item 2 selected, this item at 3 gives true and at 1 gives false.
			Left = tempMyID >= tempChoiceID;
		}
		picLine.flip = Left ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Nothing;

	}

	private void SetUIUnlock ()
	{
	}

	/// <summary>
	/// 设置是否为 选中状态
	/// 设置解锁状态 背景色调
	/// 设置 解锁显示
	/// </summary>
	/// <param name="mSelect"></param>
	private void UIShow (bool mSelect)
	{

		
		// Unlock state is read from the data element on each call, so the sprites follow its
		// latest value.
		bool tempUnlock = m_Data.IsUnlock;
		//显示文字
		lblBtnUnlock.text = tempUnlock ? "Enter" : "Unchain";
		lblBtnUnlock.color = tempUnlock ? CommonDefine.Color_TrainingItemUnLockYes : CommonDefine.Color_TrainingItemUnLockNo;
		//解锁进入按钮 背景图
		pic_BtnUnlockEnter.spriteName = tempUnlock ? field_BtnUnlockEnterYes : field_BtnUnlockEnterNo;
		//解锁进入显示
		btn_UnlockEnter.gameObject.SetActive (mSelect);
		//地面的 锁 显示 操作
		pic_GroundLock.gameObject.SetActive (!mSelect);
		if (mSelect)
		{

			picGroundRight.spriteName = tempUnlock ? fieldUnlockSelectGround : fieldGroundSelectGround;
			picGroundLeft.spriteName = tempUnlock ? fieldUnlockSelectGround : fieldGroundSelectGround;
			picUnlock.spriteName = tempUnlock ? fieldUnlockSelectItem : fieldSelectItem;
			btnTrainingItem.normalSprite = tempUnlock ? fieldUnlockSelectItem : fieldSelectItem;
			// Only the visible image gets the lock sprite: the button icon when selected, the
			// ground lock otherwise.
			pic_UnlockEnter.spriteName = tempUnlock?"pic_Unlock":"pic_Lock";
		} else
		{
			picGroundRight.spriteName = tempUnlock ? fieldUnlockGround : fieldGround;
			picGroundLeft.spriteName = tempUnlock ? fieldUnlockGround : fieldGround;
			picUnlock.spriteName = tempUnlock ? fieldUnlockItem : fieldItem;
			btnTrainingItem.normalSprite = tempUnlock ? fieldUnlockItem : fieldItem;
			pic_GroundLock.spriteName = tempUnlock?"pic_Unlock":"pic_Lock";
		}
	}

	/// <summary>
	/// Sets the action center.
	/// </summary>
	/// <param name="mAction">M action.</param>
	public void SetActionCenter (System.Action<Transform> mAction)
	{
		//每一个物品的居中回调设置
		this.m_Object.GetComponent<UICenterOnClick> ().ActionCenterTarget += mAction;
	}
}
