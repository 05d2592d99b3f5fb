/*
 * A locked door that opens only with a matching key. GetKey events set haveKey when the key id
 * matches the one loaded by Read. The first entry moves the door from Warning to Into. With a key,
 * it also raises UseKey and PlaySceneAnim, flies the "modelFly" key with its TweenPosition, plays
 * "keyAni" and spawns the open-door effect. On the second entry the door hides itself after
 * disTime if the key was held, and otherwise kills the ball. Listeners are added in Awake and
 * removed in OnDestroy, and Initialize and Reset clear the key state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CalraVio;

public class TriggerDoor : BaseTriggerBox
{
    [HideInInspector]
    public Trigger_KeyData dirDoorData;
	public Tile_TriggerDoor data;
	//人物进入了碰撞后的状态标识
	private bool haveKey;
	private Transform checkTrans;
	private Transform keyTrans;

    [Tooltip("销毁时间")]
	public float disTime;
	private Animator ani;
    /// <summary>
    /// Starts at Warning and moves to Into on the first entry. Initialize and Reset set it back,
    /// with the key, so a door taken again from the level pool opens once more.
    /// </summary>
    private DoorTransferState transferState = DoorTransferState.Warning;
	public override void Initialize ()
	{
		base.Initialize ();
		transferState = DoorTransferState.Warning;
		haveKey = false;
		// keyTrans is cached in Awake. If it is not set yet, the hide is skipped.
		if(keyTrans)
		{
			keyTrans.gameObject.SetActive (false);
		}
	}

	void Awake ()
	{
		RegisterEvent ();

		keyTrans = transform.FindChild ("modelFly");

		if(keyTrans)
		{
			keyTrans.gameObject.SetActive (false);
		}
	}

	public override void Reset ()
	{
		base.Reset ();
		// The door keeps its listeners (they go in OnDestroy) and starts again without a key.
		transferState = DoorTransferState.Warning;
		haveKey = false;
	}

	void OnDestroy ()
	{
		CancelEvent ();
	}


    //读取数据
    public override void Read(string info)
	{
		data = JsonUtility.FromJson<Tile_TriggerDoor>(info);

		//检测区域
		Transform check = transform.Find ("check");
		//碰撞区域
		Transform collision = transform.Find ("collision");

		if(check)
		{
			check.position = data.checkPos;
		}

		if(collision)
		{
			collision.position = data.collisionPos;
		}

		// Read can run before Awake has cached the key, so it is looked up again. Unlike check and
		// collision, a missing "modelFly" child makes the next line throw.
		if(keyTrans == null)
		{
			keyTrans = transform.FindChild("modelFly");
		}

		keyTrans.position = data.keyPos;
		dirDoorData.iKeyId = data.iKeyId;
	}

    //写入数据
    public override string Write()
	{
		//检测区域
		Transform check = transform.Find ("check");
		//碰撞区域
		Transform collision = transform.Find ("collision");

		if (check)
		{
			data.checkPos = check.position;
		}

		if (collision)
		{
			data.collisionPos = collision.position;
		}

		if(keyTrans == null)
		{
			keyTrans = transform.FindChild("modelFly");
		}

		// The key's current world position is saved, and this has the same requirement for
		// "modelFly" as Read.
		data.keyPos = keyTrans.position;

		return JsonUtility.ToJson (data);
	}

	void RegisterEvent ()
	{
		EventDispatcher.Instance.AddListenerTrigger (EventNameList.GetKey, GetKey);
		EventDispatcher.Instance.AddListenerTrigger(EventNameList.UIKeyPosition,EventUIKeyPosition);
	}

	void CancelEvent ()
	{
		EventDispatcher.Instance.RemoveListenerTrigger (EventNameList.GetKey, GetKey);
		EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.UIKeyPosition,EventUIKeyPosition);
	}

	void EventUIKeyPosition (object mPos)
	{
		// The argument must be a boxed Vector3 in screen coordinates. ScreenToWorldPoint uses its
		// z as the distance from the main camera.
		Vector3 mP = (Vector3)mPos;

		if(keyTrans)
		{
			TweenPosition tp = keyTrans.GetComponent<TweenPosition> ();
			tp.transform.position = Camera.main.ScreenToWorldPoint (mP);
			// The key is moved to the on-screen key position, and that local position becomes the
			// tween's start. The key must carry a TweenPosition.
			tp.from = tp.transform.localPosition;
		}
	}

	void GetKey (object dir)
	{
		// Keys with a different id are ignored. haveKey is cleared only by Initialize and Reset.
		if (((Trigger_KeyData)dir).iKeyId == dirDoorData.iKeyId)
		{
			haveKey = true;
		}
	}

    //触发碰撞后的第一次检测，用来检测小球是否有钥匙
    public override void TriggerEnter(Ball ball)
	{
        base.TriggerEnter(ball);
        if (transferState == DoorTransferState.Warning)
        {
            transferState = DoorTransferState.Into;
            
            
            if (haveKey)
            {
                // UseKey is raised only on the first entry with a key, so the key is reported as
                // used at most once per Initialize or Reset.
                EventDispatcher.Instance.InvokeTrigger(EventNameList.UseKey, dirDoorData);

				EventDispatcher.Instance.InvokeTrigger (EventNameList.PlaySceneAnim,data.mountName);

                if (keyTrans)
                {
                    TweenPosition tPos = keyTrans.GetComponent<TweenPosition>();
                    tPos.enabled = true;
                    // When the tween ends, keyFlyAniFinish schedules the return to idle.
                    tPos.SetOnFinished(keyFlyAniFinish);

                    keyTrans.gameObject.SetActive(true);
                }
				// Cancelling any clearKeyAni left over from an earlier pass keeps an old timer
				// from cutting the "keyAni" clip back to idle.
				CancelInvoke ("clearKeyAni");

				Transform ani = transform.Find ("ani");

				if(ani)
				{
					Animator _ani = ani.GetComponent<Animator> ();
					if(_ani)
					{
						_ani.Play ("keyAni");
					}
				}

                PoolManager.instance.effectPool.DoSpawn("Effect_Openthedoor", this.transform.position, this.transform.rotation, this.transform);
				                
            }
        }
        else if (transferState == DoorTransferState.Into)
        {
            if (haveKey)
            {
                // With the key, the ball passes and the door is hidden after disTime seconds.
                StartCoroutine(YieldDestroy());
            }
            else
            {
                // Without the key, the second contact counts as a crash.
                EventDispatcher.Instance.InvokeTrigger(EventNameList.SwtichBallState, BallState.CrashDie);
            }
        }
	}

	void keyFlyAniFinish ()
	{
		CancelInvoke ("clearKeyAni");

		// Cancelling first leaves a single pending call, so idle plays 3 seconds after the latest
		// finish.
		Invoke ("clearKeyAni", 3);
	}

	public void clearKeyAni ()
	{
		// A direct call also drops any pending timed call before switching the animator to idle.
		CancelInvoke ("clearKeyAni");

		Transform ani = transform.Find ("ani");

		if(ani)
		{
			Animator _ani = ani.GetComponent<Animator> ();

			if(_ani)
			{
				_ani.Play ("idle");
			}
		}
	}

	private IEnumerator YieldDestroy ()
	{
		yield return new WaitForSeconds (disTime);
		// The door is deactivated rather than destroyed, so OnDestroy does not run and its
		// listeners stay registered for reuse.
		gameObject.SetActive (false);
	}

}
