/*
 * Runs a level-up tile whose tiao child appears once the ball's give-up count reaches the
 * controller's threshold, or when level-up is allowed anyway. UpdateElement refreshes tiao on
 * every call. It shows either a handle effect or a forced effect, depending on how close the count
 * is to the threshold. handleLevelup advances the level, reloads the map, levels the ball up, and
 * moves and shakes the camera. It does this only once, outside debug, and only in classic mode.
 * Touching the tile freezes the effect choice and sends a Umeng event when tiao is visible.
 */
using UnityEngine;

public struct Tile_NormalTileData
{
    //title颜色替换
    public changeShadeID titleChangeID;
}

public class Tile_LevelUp : BaseTile
{
    public Tile_NormalTileData data;

    private GameObject tiaoObj;
    public Transform levelEffectHandle;
    public Transform levelEffectForced;
    /// <summary>
    /// Set once the level-up runs. It keeps tiao hidden and stops handleLevelup from running again
    /// until Initialize clears it.
    /// </summary>
    private bool m_bEnter;

    /// <summary>
    /// Set on ball contact. From then on, the handle-or-forced choice shown at that moment no
    /// longer changes.
    /// </summary>
    private bool isChanged;

    public int GameControllerm_iAllGiveUpTime;
    public int Ballm_iGiveUpTimes;
    public float timeTime;

    public override void Initialize()
    {
        base.Initialize();

        m_model = transform.Find("model");
        if (m_model)
        {
            m_model.gameObject.SetActive(true);
            // Requires a tiao child under the model. Both effect children are looked up under it.
            tiaoObj = m_model.Find("tiao").gameObject;
            levelEffectHandle = tiaoObj.transform.Find("LevelUpHandle");
            levelEffectForced = tiaoObj.transform.Find("LevelUpForced");

        }

        m_fHideDistance = 50;

        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }

        m_bEnter = false;
        initMaterial(data.titleChangeID);

        isChanged = false;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();

        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }

        if (GameController.m_gameControl && tiaoObj)
        {
            if (!m_bEnter)
            {
                // For example, with a threshold of 3, a ball with 3 or more give-ups sees tiao.
                if (GameController.m_gameControl.m_iAllGiveUpTime <= Ball.theBall.m_iGiveUpTimes) //判断是否显示升级按钮
                {
                    ExtendTools.SetObjActive(tiaoObj, true);
                    ShowHandleOrForced();
                }
                else if (GameController.m_gameControl.m_ableLevelUp)
                {
                        ExtendTools.SetObjActive(tiaoObj, true);
                        ShowHandleOrForced();
                }
                else
                {
                    ExtendTools.SetObjActive(tiaoObj, false);
                }
            }
            else
            {
                tiaoObj.SetActive(false);
            }
        }
    }
    private void ShowHandleOrForced()
    {
        if (levelEffectHandle != null && !isChanged)
        {
            // Forced shows when the ball is at most one give-up short of the threshold. With a
            // threshold of 3, 2 give-ups give forced and 1 gives handle.
            if (GameController.m_gameControl.m_iAllGiveUpTime <= Ball.theBall.m_iGiveUpTimes+1)
            {
                ExtendTools.SetObjActive(levelEffectHandle.gameObject, false);
                ExtendTools.SetObjActive(levelEffectForced.gameObject, true);
            }
            else
            {
                ExtendTools.SetObjActive(levelEffectHandle.gameObject, true);
                ExtendTools.SetObjActive(levelEffectForced.gameObject, false);
            }
        }
    }
    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_NormalTileData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public void handleLevelup()
    {
        // Every condition must hold: not debug, not already entered, a controller present, classic
        // mode, and level-up allowed. Give-up counts alone are not enough here.
        if (!GameLauncher._gameLancher.isDebug && !m_bEnter && GameController.m_gameControl && GameController.m_gameControl.CurMode == GameMode.ClassicModel && GameController.m_gameControl.m_ableLevelUp)
        {
            //设置关卡递增信息
            RevertMap.setLevelUp();
            RevertMap.setLevelUpConnectPos();

            GameController.m_gameControl.clearLevelUpData();

            //顺利到达关卡后的反馈至玩家
            RevertMap.LoadGridLevel(false, true);
            Ball.theBall.LevelUp();
            // Marked after the level and camera work starts, so any later call returns at once.
            m_bEnter = true;

            EventDispatcher.Instance.InvokeTrigger(EventNameList.DeployCamera, new DeployCameraData(Trigger_MoveCameraType.Follow, GameDataModule.m_ListMoveCameraData[15]));

            CameraManager.cameraManager.cameraShake.EffectCamera(1, 0.7f);
        }
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);

        // Set on every ball contact, even when tiao is hidden.
        isChanged = true;
        // The event is only sent when tiao was visible at the moment of contact.
        if (tiaoObj != null && tiaoObj.activeSelf)
        {
            UmengUtils.m_builder.SendMessageByID(GAEventType.LVUP_Trigger);
        }
    }
}
