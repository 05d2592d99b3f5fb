/*
 * Configures a trigger box from JSON data that holds the local position and scale of its
 * "collider" child. Read parses the data, Initialize hides the "model" child and applies the data
 * to the collider, and Write copies the collider's current transform back into JSON. When a ball
 * enters in story mode, and the game is not in debug, the trigger unloads the current gold grid
 * level and makes the ball drop a level. It then shakes the camera unless the ball was flagged as
 * a perfect pass, in which case the flag is cleared instead.
 */
using UnityEngine;
using System;

public class TriggerOutGoldLevel : BaseTriggerBox
{
    #region 数据格式
    [Serializable]
    public struct TriggerOutGoldLevelData
    {
        public UnityEngine.Vector3 posTrigger;
        public UnityEngine.Vector3 scaleTrigger;
    }
    #endregion
    //碰撞器
    private UnityEngine.BoxCollider boxTrigger;
    //模型
    private UnityEngine.Transform m_model;
    //进入次数
    private int m_iEnterTimes;

    /// <summary>
    /// Filled by Read, so Read must run before Initialize, or the collider gets the struct's
    /// default zero position and scale.
    /// </summary>
    TriggerOutGoldLevelData data;
    public override void Initialize()
    {
        base.Initialize();
        m_model = this.transform.Find("model");
        
        if (m_model)
            m_model.gameObject.SetActive(false);

        boxTrigger = this.transform.FindChild("collider").GetComponent<BoxCollider>();

        if (boxTrigger)
        {
            boxTrigger.transform.localPosition = data.posTrigger;
            boxTrigger.transform.localScale = data.scaleTrigger;
        }

        m_iEnterTimes = 0;
    }
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<TriggerOutGoldLevelData>(info);
    }
    public override string Write()
    {
        boxTrigger = this.transform.FindChild("collider").GetComponent<BoxCollider>();
        if (boxTrigger)
        {
            data.posTrigger = boxTrigger.transform.localPosition;
            data.scaleTrigger = boxTrigger.transform.localScale;
        }
       
        return JsonUtility.ToJson(data);
    }
    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        if (!GameLauncher._gameLancher.isDebug&&GameController.m_gameControl.CurMode== GameMode.StroyModel)
        {
            RevertMap.UnLoadGoldGridLevel();//回收当前关卡
            ball.GoldLevelDown();//落关逻辑
            if (!ball.m_bIsPerfectPassGoldLevel)
            {
                CameraManager.cameraManager.cameraShake.EffectCamera(3,0);//相机震动
            }
            else
            {
                // Clearing the flag means the next fall shakes the camera again unless the ball
                // sets the flag anew.
                ball.m_bIsPerfectPassGoldLevel = false;
            }
        }     
    }
}
