/*
 * Runs the in-game HUD. OnCreate instantiates the GamePlayingUI prefab and caches its named
 * children, and HandleEvent then routes gold, diamond, score and multiplier events to their
 * handlers. A pickup spawns a pooled effect at the trigger's on-screen position, and the effect
 * flies to the gold or diamond counter. When that flight ends, the GameController tally goes up by
 * one and the counter digits are redrawn. Pause sets Time.timeScale to 0, and continue restores it
 * after a three-step countdown. OnCreate must run before OnOpen and before any event, because both
 * use the cached references.
 */
using UnityEngine;
using System.Collections.Generic;

public class GamePlayingViewModule : EventObserver, Module, ViewModule {

	GameObject m_gameobject;

	int m_iScoreValue = 0;		//分数值
	Transform m_scoreParentTrans;	//摆放分数的父窗体
	
	GameObject m_goldObj;		//金币
	Transform m_scoreGoldTrans;		//摆放分数界面

	GameObject m_diamondObj;		//钻石
	Transform m_scoreDiamondTrans;		//摆放分数界面

	UILabel lbl_AxisNum;	//倍数
	GameObject m_AxisObj;	//倍数图片
	Transform m_AxisScoreTrans;	//加成分数展示

	GameObject m_NewRecord;		//new

	/// <summary>
	/// This is not the same object as m_diamondObj: this DiamondNum node is only ever hidden here,
	/// while m_diamondObj is the panel that a diamond pickup reveals.
	/// </summary>
	GameObject m_DiamondObj;	//钻石图片

	GameObject m_PauseObj;    	//暂停
	GameObject m_MaskObj;    	//遮罩
	GameObject m_PlayBtnObj;    	//播放

	//effect
	Transform ground_Score;
	/// <summary>
	/// Pooled pickup effects are spawned under this transform, so they move in the UI's space.
	/// </summary>
	Transform Anchor_Center;
	/// <summary>
	/// target_Gold and target_Diamond are the end points of the pickup flights, and their world
	/// positions are read when each flight starts.
	/// </summary>
	Transform target_Gold;
	Transform target_Diamond;

    public GamePlayingViewModule()
    {

    }

    public GameObject OnCreate()
    {
        m_gameobject = GameObject.Instantiate(ResourcesManager.Load<GameObject>("Prefab/UI/GamePlayingUI"));
        // Every lookup below indexes this map directly, so a prefab without one of these names
        // throws KeyNotFoundException; the following if tests only apply Unity's null check to
        // objects that were found.
        Dictionary<string, GameObject> objDic = ViewTools.collectAllGameObjects(m_gameobject);
        Anchor_Center = objDic["Anchor_Center"].transform;
        target_Gold = objDic["Gold"].transform;
		target_Diamond = objDic["DiamondNew"].transform;
        ground_Score = objDic["ScoreBk"].transform;

        //分数
        GameObject scoreObj = objDic["Score"];
        if (scoreObj)
        {
            m_scoreParentTrans = objDic["Score"].transform;
        }
        //金币数
        m_goldObj = objDic["ground_Gold"];
        if (m_goldObj)
        {
            m_goldObj.SetActive(false);
            m_scoreGoldTrans = objDic["GoldNum"].transform;
        }
        // 钻石数
        m_diamondObj = objDic["ground_Diamond"];
        if (m_diamondObj)
        {
            m_diamondObj.SetActive(false);
            m_scoreDiamondTrans = objDic["DiamondNumNew"].transform;
        }
        m_AxisObj = objDic["AxisBk"];
        if (m_AxisObj)
        {
            m_AxisObj.SetActive(false);
            TweenRotation tweenRotat = m_AxisObj.GetComponent<TweenRotation>();
            tweenRotat.SetOnFinished(ChangeScoreAxis);
        }
        lbl_AxisNum = objDic["lbl_AxisNum"].GetComponent<UILabel>();
        m_AxisScoreTrans = objDic["AxisValue"].transform;
        m_NewRecord = objDic["NewRecord"];
        if (m_NewRecord)
        {
            m_NewRecord.SetActive(false);
        }
        //钻石
        m_DiamondObj = objDic["DiamondNum"];
        if (m_DiamondObj)
        {
            m_DiamondObj.SetActive(false);
        }
        m_PauseObj = objDic["PauseBK"];
        if(m_PauseObj != null)
        {
            // onPress fires on both press and release, and pauseClickCallBack acts only on the
            // press.
            UIEventListener.Get(m_PauseObj).onPress = pauseClickCallBack;
        }

        m_MaskObj = objDic["Mask"];
        if (m_MaskObj)
        {
            m_MaskObj.SetActive(false);
            m_PlayBtnObj = objDic["Continue"];
            UIEventListener.Get(m_PlayBtnObj).onClick = continueClickCallBack;
        }

        return m_gameobject;
    }

    public void pauseClickCallBack(GameObject obj, bool mPress)
    {
        if (mPress)
        {

            if (m_MaskObj)
            {
                m_MaskObj.SetActive(true);
                MusicController.PauseMusic();
            }
            // Scaled time stops even when there is no mask; the music is paused only if the mask
            // exists.
            Time.timeScale = 0;
        }
    }

    public void continueClickCallBack(GameObject obj)
    {
        m_MaskObj.SetActive(false);
        // Resuming is deferred: the mask hides at once, but music and timeScale come back only
        // when the three-count countdown calls back.
        ViewTools.Countdown(3, HandlecontinueClickCallBack);
    }

    private void HandlecontinueClickCallBack()
    {
        if (m_MaskObj)
        {
            MusicController.ContinuePlay();
            Time.timeScale = 1;
        }
    }

    public void HandleEvent(EventObject eventObject)
    {
        // Events that arrive before OnCreate are dropped, because none of the cached references
        // exist yet.
        if (m_gameobject == null) return;

        switch (eventObject.m_eventId)
        {
            case EventNameID.EVENT_ADD_GOLD:
                {
                    EventRefreshGold(eventObject.m_eventObject);
                }
                break;
            case EventNameID.EVENT_HIDE_GOLD:
                {
                    HideGold();
                }
                break;
            case EventNameID.EVENT_ADD_DIAMOND:
                {
                    EventRefreshDiamond(eventObject.m_eventObject);
                }
                break;
            case EventNameID.EVENT_FRESH_METER:
                {
                    EventRefreshScore(eventObject.m_eventObject);
                }
                break;
            case EventNameID.EVENT_REFRESH_AXIS:
                {
                    EventRefreshAxis();
                }
                break;
			default:
				break;
		}
	}
	

	//取得钻石物品的处理
	private void EventRefreshDiamond(object obj)
    {
		// The payload must be a BaseTriggerBox, and its world position is where the effect starts.
		BaseTriggerBox basestrigger = obj as BaseTriggerBox;
		// If the pool returns null, no effect plays and no diamond is counted, because counting
		// happens only in the flight's finish callback.
		Transform TargetModelTrans = PoolManager.instance.effectPool.DoSpawn("UIEffect_Diamond", Vector3.zero, Quaternion.identity, Anchor_Center);
		if (TargetModelTrans != null)
        {
			TweenPosition tweensPos = TargetModelTrans.GetComponent<TweenPosition>();
			TweenPosition tweensPos_model = TargetModelTrans.transform.Find("model").GetComponent<TweenPosition>();
			// The inner model drifts sideways while the outer object flies. Integer division sets
			// the bound: a 1080-pixel-wide screen gives Random.Range(-180, 180), so x falls
			// between -180 and 179.
			tweensPos_model.to = new Vector3 (Random.Range (Screen.width/6*-1,Screen.width/6),0,0);
			tweensPos_model.ResetToBeginning ();
			tweensPos_model.PlayForward ();
			// The pickup's world position is turned into screen pixels by the main camera, then
			// into a world point by the UI camera, so the flight starts where the pickup appears
			// on screen.
			Vector3 currentTransPos = GameLauncher._gameLancher.UI2DCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(basestrigger.transform.position));
			if(tweensPos != null)
            {
				// The lambda captures this tween so the finish handler returns this exact spawned
				// effect to the pool.
				ExtendTools.TweenFromPlayTo (tweensPos, currentTransPos, target_Diamond.position, new EventDelegate (() => OnFinishMoveDiamond(tweensPos)));
			}
		}
	}
	//钻石效果完成是调用
	void OnFinishMoveDiamond(TweenPosition mTween)
    {
		// The effect goes back to the pool first, and only then does GameController's shared
		// counter go up by one; with no GameController, nothing is counted and 0 is shown.
		PoolManager.instance.effectPool.Despwan (mTween.transform);
		int tempDiamondValue = 0;
		if(GameController.m_gameControl)
        {
			GameController.m_gameControl.m_iDiamondNum += 1;
			tempDiamondValue = GameController.m_gameControl.m_iDiamondNum;
		}
		
		//展示处理
		ViewTools.GenerateImgNum(tempDiamondValue, 30, "score", m_scoreDiamondTrans, "UI/Atlas/BattleUI",
			LabelAnchor.LabelAnchor_Left, 0, 0, -1);
		
		// On every pickup, not just the first, the panel is shown and its alpha and scale tweens
		// are replayed.
		if(m_diamondObj)
        {
			m_diamondObj.SetActive (true);
			
			ExtendTools.TweenAlphaPlay(m_diamondObj.transform, true, null,true);
			ExtendTools.TweensScalePlay(m_diamondObj.transform, true, null, true);
		}
	}


	//得到金币时的操作
	private void EventRefreshGold(object obj)
    {
		BaseTriggerBox basestrigger = obj as BaseTriggerBox;
		// This follows the same flow as the diamond pickup, but uses the gold effect, the gold
		// target and the gold counter.
		Transform TargetModelTrans = PoolManager.instance.effectPool.DoSpawn("UIEffect_Gold", Vector3.zero, Quaternion.identity, Anchor_Center);
		if (TargetModelTrans != null)
        {
			TweenPosition tweensPos = TargetModelTrans.GetComponent<TweenPosition>();
			TweenPosition tweensPos_model = TargetModelTrans.transform.Find("model").GetComponent<TweenPosition>();
			tweensPos_model.to = new Vector3 (Random.Range (Screen.width/6*-1,Screen.width/6),0,0);
			tweensPos_model.ResetToBeginning ();
			tweensPos_model.PlayForward ();
			Vector3 currentTransPos = GameLauncher._gameLancher.UI2DCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(basestrigger.transform.position));
			if(tweensPos != null)
            {
				ExtendTools.TweenFromPlayTo (tweensPos, currentTransPos, target_Gold.position, new EventDelegate (() => OnFinishMoveGold(tweensPos)));
			}
		}
	}
	//金币移动完成回调
	void OnFinishMoveGold(TweenPosition mTween)
    {
		PoolManager.instance.effectPool.Despwan (mTween.transform);
		int tempGoldValue = 0;
		if(GameController.m_gameControl)
        {
			// The displayed number is read back from GameController, so the HUD keeps no count of
			// its own.
			GameController.m_gameControl.m_iGoldNum += 1;
			tempGoldValue = GameController.m_gameControl.m_iGoldNum;
		}
		
		//展示处理
		ViewTools.GenerateImgNum(tempGoldValue, 30, "score", m_scoreGoldTrans, "UI/Atlas/BattleUI",
			LabelAnchor.LabelAnchor_Right, 0, 0, -1);
		
		if(m_goldObj)
        {
			m_goldObj.SetActive (true);
			
			ExtendTools.TweenAlphaPlay(m_goldObj.transform, true, null, true);
			ExtendTools.TweensScalePlay(m_goldObj.transform, true, null, true);
		}
	}

	private void HideGold()
    {
	}


	//处理地图倍数
	private void EventRefreshAxis()
    {
		if(m_AxisObj)
        {
			int scoreAxis = 0;
			if(GameController.m_gameControl)
            {
				scoreAxis = GameController.m_gameControl.m_iScoreAxis;
			}

			//展示处理
			ViewTools.GenerateImgNum(scoreAxis, 70, "Axis", m_AxisScoreTrans, "UI/Atlas/BattleUI",
				LabelAnchor.LabelAnchor_Left, 0, 0, -1);
			// NGUI markup: bold, then the colour code from GetiAxisColor, then an x and two
			// spaces, then a colour reset. The multiplier number itself is drawn as image digits
			// by GenerateImgNum.
			lbl_AxisNum.text = string.Format ("[b][{0}]x{1}[-]", GetiAxisColor(scoreAxis),"  ");

			m_AxisObj.SetActive(true);
			TweenScale cur_scaleTween = m_AxisObj.GetComponent<TweenScale>();
			// Both tweens are enabled and reset so each multiplier change replays the pop and the
			// spin from the start. When the spin finishes, it calls ChangeScoreAxis.
			cur_scaleTween.enabled = true;
			cur_scaleTween.ResetToBeginning();
			
			TweenRotation curTween = m_AxisObj.GetComponent<TweenRotation>();
			curTween.enabled = true;
			curTween.ResetToBeginning();
			
			foreach (Transform t in m_AxisScoreTrans.transform)
            {
				t.localRotation = Quaternion.Euler(0,0,27f);
			}
		}
	}
	
	
	//倍率图片改变
	void ChangeScoreAxis()
    {
		// The multiplier is read again from GameController, so the digits drawn at the end of the
		// spin show the current value.
		if(m_AxisObj)
        {
			int scoreAxis = 0;
			if(GameController.m_gameControl)
            {
				scoreAxis = GameController.m_gameControl.m_iScoreAxis;
			}
			
			//展示处理
			ViewTools.GenerateImgNum(scoreAxis, 70, "Axis", m_AxisScoreTrans, "UI/Atlas/BattleUI",
				LabelAnchor.LabelAnchor_Left, 0, 0, -1);
		}
	}
	
	void HideScoreAxis()
    {
		if(m_AxisObj)
        {
			m_AxisObj.SetActive(false);
		}
	}


	//处理分数的管理
	private void EventRefreshScore(object obj)
    {
		// This is an unboxing cast: a payload that is not a boxed int throws InvalidCastException.
		m_iScoreValue = (int)obj;
		ViewTools.GenerateImgNum(m_iScoreValue, 47, "score", m_scoreParentTrans, "UI/Atlas/BattleUI",
            LabelAnchor.LabelAnchor_Center, 0, 0, -1);
		m_scoreParentTrans.localScale = new Vector3(0.8f,1.3f,1);
		int oldMeterValue = ModulePrefs.GetMeterValue ();
		// The banner shows only when a stored record exists (is non-zero) and is beaten. With a
		// stored 120, a score of 121 shows it; a stored 0 never does.
		if (oldMeterValue < m_iScoreValue&&oldMeterValue!=0)
        {
			m_NewRecord.SetActive(true);
            // The banner's own tweens play its entry.
            TweenPosition cur_posTween = m_NewRecord.GetComponent<TweenPosition>();
            cur_posTween.enabled = true;
            cur_posTween.ResetToBeginning();
			
            TweenAlpha cur_alphaTween = m_NewRecord.GetComponent<TweenAlpha>();
            cur_alphaTween.enabled = true;
            cur_alphaTween.ResetToBeginning();
		}
	}

    public string GetName()
    {
        return ViewNames.GAMEPLAYING_VIEW;
    }

    public void OnClose()
    {

    }

    public void OnOpen()
    {
        
        // Resets the HUD for a new run; the gold panel and the multiplier stay hidden until the
        // next pickup or multiplier event.
        if (m_goldObj)
        {
            m_goldObj.SetActive(false);
        }
        if (m_AxisObj)
        {
            m_AxisObj.SetActive(false);
        }
        if (m_scoreParentTrans)
        {
            m_iScoreValue = 0;
            ViewTools.GenerateImgNum(m_iScoreValue, 47, "score", m_scoreParentTrans, "UI/Atlas/BattleUI", LabelAnchor.LabelAnchor_Center, 0, 0, -1);

        }
        if (m_NewRecord)
        {
            m_NewRecord.SetActive(false);
        }
        if (m_DiamondObj)
        {
            m_DiamondObj.SetActive(false);
        }
        if (m_MaskObj)
        {
            m_MaskObj.SetActive(false);
        }
        // The score background is visible only in InfiniteMode. GameController.m_gameControl must
        // exist here, because this line, unlike the event handlers, does not test it.
        ground_Score.gameObject.SetActive(GameController.m_gameControl.CurMode == GameMode.InfiniteMode);
    }

    public void SubscribeEvents(EventSystem eventSystem)
    {
        // These five IDs are the ones HandleEvent switches on, so an ID added to that switch must
        // also be subscribed here.
        eventSystem.SubscribeEvent(EventNameID.EVENT_ADD_GOLD, this);
        eventSystem.SubscribeEvent(EventNameID.EVENT_ADD_DIAMOND, this);
        eventSystem.SubscribeEvent(EventNameID.EVENT_FRESH_METER, this);
        eventSystem.SubscribeEvent(EventNameID.EVENT_HIDE_GOLD, this);
        eventSystem.SubscribeEvent(EventNameID.EVENT_REFRESH_AXIS, this);
    }

	/// <summary>
	/// Maps multipliers 1 through 10 to a six-digit hex code for NGUI's [rrggbb] colour tag; any
	/// other value yields string.Empty.
	/// </summary>
	private string GetiAxisColor(int mAxis)
    {
		string color = string.Empty;

		switch (mAxis) {
		case 1:
			color = "ffff66";
			break;
		case 2:
			color = "99ff66";
			break;
		case 3:
			color = "66ffcc";
			break;
		case 4:
			color = "009966";
			break;
		case 5:
			color = "3399ff";
			break;
		case 6:
			color = "003399";
			break;
		case 7:
			color = "9933ff";
			break;
		case 8:
			color = "ff66ff";
			break;
		case 9:
			color = "990033";
			break;
		case 10:
			color = "ff0000";
			break;
		}
		
		return color;
	}


}
