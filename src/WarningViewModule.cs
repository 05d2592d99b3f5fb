/*
 * Builds an overlay UI from a prefab and drives the startup sequence and in-game pop-ups. OnCreate
 * finds child objects by name, wires tween-finished callbacks, listens for loading progress and
 * then starts game loading; OnLoading shows the percentage and lights logo sprites.
 * PlayTweenSplash sends analytics and plays the splash fade, whose finish opens the animation view
 * and dispatches START_GAME then Loading_Complete. Later calls spawn pooled achievement and tip
 * effects, reuse one confirm board, chain the over-logo tweens into resurrection or game end, and
 * run a countdown that re-arms itself through a scale tween's finish callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarningViewModule : EventObserver, Module, ViewModule, ILanguage
{
	//背景UI组
	private GameObject m_gameobject;
	private Transform GroundEffect;
	private Transform GroundEffectAchievement;
	private UILabel lblConfirmYes;
	private UILabel lblConfirmNo;
	private UILabel lblConfirmTile;
	private UILabel lblConfirmDes;
	private UILabel lblLoading;
	private UISprite[] picLoading;
	private UIButton btnConfirmYes;
	private UIButton btnConfirmNo;
	private GameObject GroundConfirm;
	private GameObject m_SplashImage;
	private GameObject Group_Countdown;

	//组件
	private TweenAlpha tweenSplash;
	private GameObject warningMask_White;
	private TweenPosition tweenPosOverLogo;
	private TweenAlpha tweenAlhOverLogo;
	private TweenScale tweenScaOverLogo;
	private TweenScale tweenScaCountdown;

	/// <summary>
	/// Steps left in the running countdown; DoCountdown decrements it and invokes countdownCallBack
	/// once it reaches zero.
	/// </summary>
	private int countdownTime;
	private EventDelegate.Callback countdownCallBack;


	/// <summary>
	/// Key passed to GameController.IsToday and SaveTime in PlayTweenSplash to gate the daily
	/// analytics messages.
	/// </summary>
	private string key_meng_timd = "meng_data_time";
	public string GetName()
	{
		return ViewNames.WARNING_VIEW;
	}
	public GameObject OnCreate()
	{
		// Every other member uses fields set here, so OnCreate must run first; each mDic lookup
		// throws KeyNotFoundException if the prefab lacks that child name.
		m_gameobject = UnityEngine.Object.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/WarningUI"));

		Dictionary<string, GameObject> mDic = ViewTools.collectAllGameObjects(m_gameobject);
		GroundEffect = mDic["GroundEffect"].transform;
		GroundConfirm = mDic["Group_ConfirmBoard"];
		GroundEffectAchievement = mDic["GroundEffectAchievement"].transform;
		Group_Countdown = mDic["Group_Countdown"];
		lblConfirmYes = mDic["lbl_Yes"].GetComponent<UILabel>();
		lblConfirmNo = mDic["lbl_No"].GetComponent<UILabel>();
		lblConfirmTile = mDic["lbl_tile"].GetComponent<UILabel>();
		lblConfirmDes = mDic["lbl_tips"].GetComponent<UILabel>();
		lblLoading = mDic["lbl_Loading"].GetComponent<UILabel>();
		btnConfirmYes = mDic["btn_Yes"].GetComponent<UIButton>();
		btnConfirmNo = mDic["btn_No"].GetComponent<UIButton>();
		m_SplashImage = mDic["SplashImage"];

		tweenSplash = mDic["SplashImage"].GetComponent<TweenAlpha>();
		// The splash fade finishing is what continues startup, through OnTweenSplashFinish.
		tweenSplash.onFinished.Add(new EventDelegate(new EventDelegate.Callback(OnTweenSplashFinish)));
		warningMask_White = mDic["WarningMask_White"];
		warningMask_White.GetComponent<TweenAlpha> ().AddOnFinished (
			new EventDelegate (new EventDelegate.Callback (OnTweenMaskWhite)));

		tweenPosOverLogo = mDic["OverLogo"].GetComponent<TweenPosition>();
		tweenPosOverLogo.AddOnFinished(new EventDelegate(new EventDelegate.Callback(OnTweenPosOverLogo)));
		tweenAlhOverLogo = mDic["OverLogo"].GetComponent<TweenAlpha>();
		tweenScaOverLogo = mDic["OverLogo"].GetComponent<TweenScale>();
		tweenScaOverLogo.AddOnFinished(new EventDelegate(new EventDelegate.Callback(OnTweenScaOverLogo)));
		// Kept hidden until PlayOverLogoTweenPos shows it.
		tweenPosOverLogo.gameObject.SetActive(false);

		tweenScaCountdown = mDic["Countdown"].GetComponent<TweenScale>();

		mDic["btnCloseConfirmBoard"].GetComponent<UIButton>().onClick.Add (new EventDelegate(delegate(){
			GroundConfirm.SetActive(false);
		}));

		// Six progress sprites, named pic_Logo0 through pic_Logo5.
		picLoading = new UISprite[6];
		for (int i = 0; i < 6; i++)
		{
			picLoading[i] = mDic[string.Format("pic_Logo{0}",i)].GetComponent<UISprite>();
		}

		// In debug mode the splash image is hidden.
		if (GameLauncher._gameLancher != null)
		{
			if (GameLauncher._gameLancher.isDebug)
				m_SplashImage.SetActive(false);
		}

		// The listener is added before GameLoading so that progress raised by loading reaches
		// OnLoading.
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.OnLoading, OnLoading);
		GameLauncher._gameLancher.GameLoading();
		return m_gameobject;
	}

	private void OnLoading(object mValue)
	{
		// The payload must be a boxed float, read as a 0..1 fraction. For v = 0.1 the label shows
		// "10%" and 10/6 ≈ 1.67 lights sprites 0 and 1; all six are lit once v reaches 0.3.
		// Sprites are only switched on here, never off.
		float v = (float)mValue;
		lblLoading.text = string.Format("{0}%", (int)(v*100));
		for (int i = 0; i < 6; i++) {
			if(v*100 / 6 >= i)
			{
				if(!picLoading[i].gameObject.activeSelf)
					picLoading[i].gameObject.SetActive(true);
			}
		}
	}

	public void OnOpen()
	{
	}
	public void OnClose()
	{
	}

	public void SubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.SubscribeEvent(EventID.TRIGGER_ACHIEVEMENT, this);
		eventSystem.SubscribeEvent(EventID.Loading_Complete, this);
	}
	public void HandleEvent(EventObject eventObject)
	{
		// Events that arrive before OnCreate has built the UI are ignored.
		if(m_gameobject == null)
			return;
		switch (eventObject.m_eventId)
		{
		case EventID.TRIGGER_ACHIEVEMENT:
			TriggerAchievementData triggerData = (TriggerAchievementData)eventObject.m_eventObject;
			bool setResult = false;
			// Level 0 shows the effect without recording anything. Otherwise the effect appears
			// only for the current level and only if SetAchievementField returns true. Achievement
			// types without a case below spawn nothing.
			if(triggerData.level == 0)
			{
				setResult = true;
			}
			else if(RevertMap.m_iCurrentLevelUp == triggerData.level)
			{
				GameDataModule gameDataModule= Singleton<DataModuleManager>.GetSingleton().GetDataModule<GameDataModule>(DataNames.GameDataModule);
				setResult = gameDataModule.SetAchievementField(triggerData.level, triggerData.enumType, triggerData.achievementType);
			}
			if(setResult == true)
			{
				switch(triggerData.achievementType)
				{
				case AchievementType.Good:
					SpawnUIEffect("UIEffect_Good");
					break;
				case AchievementType.Great:
					SpawnUIEffect("UIEffect_Great");
					break;
				case AchievementType.Amazing:
					SpawnUIEffect("UIEffect_Amazing");
					break;
				case AchievementType.Unbelievable:
					SpawnUIEffect("UIEffect_Unbelievable");
					break;
				}
			}
			break;
		}
	}

	private void OnTweenSplashFinish()
	{
		//加载动画
		Singleton<ViewModuleManager>.GetSingleton ().OpenView (ViewNames.animationView);

		// When isFirstLaunch reads 0 the white mask fades; otherwise the mask is hidden and
		// OnTweenMaskWhite, which is empty, is called directly.
		if (ModulePrefs.GetInt ("isFirstLaunch") == 0) {
			warningMask_White.SetActive (true);
			ExtendTools.TweenAlphaPlay (warningMask_White.transform, true, null, true);
		} else {
			warningMask_White.SetActive (false);
			OnTweenMaskWhite ();
		}
		// START_GAME is dispatched before Loading_Complete, so start handlers run first.
		GameStartData data = new GameStartData(3, 3, true, true);
		Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.START_GAME, data));
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.Loading_Complete, null));
	}
	/// <summary>
	/// Dispatches the same two events as OnTweenSplashFinish, but only after a three-second wait.
	/// </summary>
	private IEnumerator YieldInitUI()
	{
		yield return new WaitForSeconds (3f);
		GameStartData data = new GameStartData(3, 3, true, true);
		Singleton<EventSystem>.GetSingleton ().DispatchEvent (new EventObject (EventID.START_GAME, data));
		Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject(EventID.Loading_Complete, null));
	}
	private void OnTweenMaskWhite()
	{
	}
	public void PlayTweenSplash()
	{
		lblLoading.text = string.Empty;
		if (!GameController.IsToday (key_meng_timd)) {
			//发送DAU日活事件
			UmengUtils.m_builder.SendMessageByID (GAEventType.M1_EnterGame);
			//发送UI进入次数
			UmengUtils.m_builder.SendMessageByID (GAEventType.M1_EnterMainUI);
			GameController.SaveTime (key_meng_timd);
		}

		UmengUtils.m_builder.SendMessageByID (GAEventType.EnterMainUI);

		// The stored restart count is sent twice, once bucketed by getRestartTimes and once as raw
		// text, and is then reset to 0.
		int mReStartTimes = ModulePrefs.GetInt ("ReStartTimes");
		UmengUtils.m_builder.SendMessageByID(UmengUtils.m_builder.getRestartTimes(mReStartTimes));
		UmengUtils.m_builder.SendMessageByID (GAEventType.ReStartTimes,mReStartTimes.ToString ());
		ModulePrefs.SetInt ("ReStartTimes", 0);

		// Resetting first makes the splash replay from its start on every call.
		tweenSplash.ResetToBeginning();
		tweenSplash.Play(true);
	}

	public void OnLanguageChange()
	{

	}

	//更新UI特效
	public void SpawnUIEffect(string mEffectName)
	{
		// The effect is parented under GroundEffectAchievement with GroundEffect's rotation. The
		// main sprite starts at alpha 0 so that its alpha tween fades it in, and pic_Light is
		// optional.
		Transform mTrans = PoolManager.instance.effectPool.DoSpawn(mEffectName, Vector3.zero, GroundEffect.localRotation, GroundEffectAchievement);
		mTrans.localScale = Vector3.one;
		Transform mPic = mTrans.FindChild ("pic_Pic");
		mPic.GetComponent<UISprite> ().color = new Color (1f, 1f, 1f, 0);
		Transform mPicLight = mTrans.FindChild ("pic_Light");

		ExtendTools.TweensScalePlay (mPic, true, null, true);
		ExtendTools.TweensPosPlay (mPic, true, null, true);
		ExtendTools.TweenAlphaPlay (mPic, true, null, true);
		if (mPicLight != null) {
			ExtendTools.TweensAlphaPlay (mPicLight, true, null, true);
			ExtendTools.TweenScalePlay (mPicLight, true, null, true);
		}
        
	}
	public void SpawnLabelTips(LabelTipsType mType,string mText,Color mColor)
	{
		// Tips are parented under GroundEffect and then move, scale and rotate through their own
		// tweens.
		Transform mTrans = PoolManager.instance.effectPool.DoSpawn("UIEffect_Tips", Vector3.zero, GroundEffect.localRotation, GroundEffect);
		UILabel mLabel = mTrans.FindChild ("lbl_tips").GetComponent<UILabel> ();
		if (mLabel != null) {
			mLabel.text = mText;
			mLabel.color = mColor;
		}
		ExtendTools.TweenPosPlay (mTrans, true, null, true);
		ExtendTools.TweenScalePlay (mTrans, true, null, true);
		ExtendTools.TweenRotPlay (mTrans, true, null, true);
	}
	public void SpawnConfirmBoard(string mTile,string mDescribe,string mYes,string mNo,EventDelegate.Callback mCallYes,EventDelegate.Callback mCallNo,bool autoClose)
	{
		lblConfirmYes.text = mYes;
		lblConfirmNo.text = mNo;
		lblConfirmTile.text = mTile;
		lblConfirmDes.text = mDescribe;
		// Handlers from an earlier board are cleared so they do not fire as well. Both callbacks
		// must be non-null. The board hides itself after an answer when autoClose is true.
		btnConfirmYes.onClick.Clear ();
		btnConfirmYes.onClick.Add (new EventDelegate (delegate() {
			mCallYes.Invoke();
			if(autoClose)
				GroundConfirm.SetActive(false);
		}));
		btnConfirmNo.onClick.Clear ();
		btnConfirmNo.onClick.Add (new EventDelegate (delegate() {
			mCallNo.Invoke();
			if(autoClose)
				GroundConfirm.SetActive(false);
		}));
		GroundConfirm.SetActive (true);
	}

	public void PlayOverLogoTweenPos()
	{
        // Position and alpha play together. When the position tween finishes it starts the scale
        // tween in OnTweenPosOverLogo, and when the scale tween finishes it runs
        // OnTweenScaOverLogo.
        tweenPosOverLogo.gameObject.SetActive(true);
		tweenPosOverLogo.ResetToBeginning();
		tweenAlhOverLogo.ResetToBeginning();
		tweenAlhOverLogo.PlayForward();
		tweenPosOverLogo.PlayForward();
	}
	private void OnTweenPosOverLogo()
	{
		tweenScaOverLogo.ResetToBeginning();
		tweenScaOverLogo.PlayForward();
	}
	private void OnTweenScaOverLogo()
	{
		// Classic mode opens the resurrection view. Other modes close any open guide view and
		// switch the game state to GAME_END. The logo is hidden in both cases.
		if (GameController.m_gameControl.CurMode == GameMode.CLASSICMODE) {
			Singleton<ViewModuleManager>.GetSingleton().OpenView(ViewNames.Resurrection_View);
		} else {
					bool isGuideing = Singleton<ViewModuleManager>.GetSingleton().IsOpened(ViewNames.GUIDE_VIEW);
					if (isGuideing)
						Singleton<ViewModuleManager>.GetSingleton().CloseView(ViewNames.GUIDE_VIEW);
					EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichGameState,GameState.GAME_END);
				}
		tweenPosOverLogo.gameObject.SetActive (false);
	}

	//倒计时
	public void Countdown(int mCount,EventDelegate.Callback mCallBack)
	{
		// Example with mCount = 3: the digit 3 shows first, and each finish of the scale tween
		// calls DoCountdown, which shows 2 and then 1. The third call reaches 0, so the callback
		// runs and the group hides. A count of 1 or less ends on the first call.
		countdownTime = mCount;
		countdownCallBack = mCallBack;
		Group_Countdown.SetActive (true);
		ExtendTools.TweenScalePlay (tweenScaCountdown.transform, true, new EventDelegate(new EventDelegate.Callback(DoCountdown)),true);
		ViewTools.GenerateImgNum(countdownTime, 70, "Axis", Group_Countdown.transform, "UI/Atlas/BattleUI", LabelAnchor.LabelAnchor_Center, 0, 0,Group_Countdown.layer);
	}
	private void DoCountdown()
	{
		countdownTime --;
		if (countdownTime <= 0) {
            // A null callback is allowed. It runs before the group is hidden.
            if (countdownCallBack!= null)
			    countdownCallBack.Invoke ();
			Group_Countdown.SetActive (false);
		} else {
			// Each step draws the new digit and replays the tween with DoCountdown as its finish
			// handler again, which is how the countdown repeats without a loop.
			ViewTools.GenerateImgNum(countdownTime, 70, "Axis", Group_Countdown.transform, "UI/Atlas/BattleUI", LabelAnchor.LabelAnchor_Center, 0, 0,Group_Countdown.layer);
            ExtendTools.TweenScalePlay (tweenScaCountdown.transform, true, new EventDelegate(new EventDelegate.Callback(DoCountdown)),true);
		}
	}

}
