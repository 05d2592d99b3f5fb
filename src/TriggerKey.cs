/*
 * A key pickup. On ball entry it reports the key's screen position through GETKEYIN3D, raises
 * GetKey with keyData and replays the model's scale tween. It also hides itself after disTime
 * seconds, logs an analytics event for the first two levels and spawns a pickup effect on the
 * ball. Read and Write carry keyData as JSON.
 */
using UnityEngine;
using System.Collections;
public class TriggerKey : BaseTriggerBox
{
    public Trigger_KeyData keyData;


    [Tooltip("销毁时间")]
    public float disTime = 0f;

    public override void Initialize()
    {
        base.Initialize();
    }


    TweenScale tweenScale;


    void Awake()
    {
        if (tweenScale == null)
        {
            tweenScale = transform.FindChild("model").GetComponent<TweenScale>();

            if (tweenScale != null)
            {
                // The tween is switched off at load, so it plays only when TriggerEnter starts it.
                tweenScale.enabled = false;
            }
        }
    }

    public override void Read(string info)
    {
        keyData = JsonUtility.FromJson<Trigger_KeyData>(info);
    }
    public override string Write()
    {
        return JsonUtility.ToJson(keyData);
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        //直接给位置
        Singleton<EventSystem>.GetSingleton().DispatchEvent(new EventObject((int)MessageCenterEvent.GETKEYIN3D, Camera.main.WorldToScreenPoint(this.transform.position)));


        EventDispatcher.Instance.InvokeTrigger(EventNameList.GetKey, keyData);


        if (tweenScale != null)
        {
            tweenScale.ResetToBeginning();
            tweenScale.PlayForward();
        }

        StartCoroutine(YieldDestroy());

        // Level id 1 reports LEVEL0KEY and id 2 reports LEVEL1KEY, each with the key id; other
        // levels send nothing.
        switch (SelectLevelManager.GetSelectLevelDataModule.CurLevelId)
        {
            case 1:
                UmengUtils.m_builder.SendMessageByID(GAEventType.LEVEL0KEY, keyData.iKeyId.ToString());
                break;
            case 2:
                UmengUtils.m_builder.SendMessageByID(GAEventType.LEVEL1KEY, keyData.iKeyId.ToString());
                break;
            default:
                break;
        }

        PoolManager.instance.effectPool.DoSpawn("Effect_Getthekey", new Vector3(0f, -0.29431f, 0f), Quaternion.Euler(new Vector3(-90, 0, 0)), ball.transform);



    }

    IEnumerator YieldDestroy()
    {
        yield return new WaitForSeconds(disTime);
        gameObject.SetActive(false);
    }
}
