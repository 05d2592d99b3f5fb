/*
 * Marks a tile that, when the ball touches it while its tiao child is showing, loads the gold
 * level, levels the ball up, and moves and shakes the camera. Initialize decides whether tiao
 * shows. It always shows when determineAppear is set. Otherwise it shows by a chance that builds
 * up in GameController's m_fShowGoldPercent across tiles and drops back to zero when one of them
 * shows. A TrainingViewToSkinView event in training mode hides the tile and marks it entered. The
 * entered flag stops TriggerEnter from running its effects a second time.
 */
using UnityEngine;
public struct Tile_EnterGoldLevelData
{
    public changeShadeID titleChangeID;
    public bool determineAppear;
    public float percent;
}

public class Tile_EnterGoldLevel : BaseTile
{
    public Tile_EnterGoldLevelData data;

    private GameObject tiaoObj;
    private bool m_IsEnter = false;//是否在进入过 true进入 false 没有进入
    public bool m_bIsShowEnterGold = false;

    void Awake()
    {
        // Paired with the removal in OnDestroy, so the listener does not outlive this object.
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.TrainingViewToSkinView, TrainingViewToSkinView);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.TrainingViewToSkinView, TrainingViewToSkinView);
    }

    private void TrainingViewToSkinView(object eventdata)
    {
        ShowThisOnInfiniteMode();
    }

    private void ShowThisOnInfiniteMode()
    {
        if (GameController.m_gameControl!=null && GameController.m_gameControl.CurMode == GameMode.TrainingModel)
        {
            // Marked entered as well as hidden, so TriggerEnter cannot load the gold level from a
            // tile hidden this way.
            m_IsEnter = true;
            this.gameObject.SetActive(false);
        }
    }

    public override void Initialize()
    {
        base.Initialize();

        m_model = transform.Find("model");
        if (m_model)
        {
            m_model.gameObject.SetActive(true);
            tiaoObj = m_model.Find("tiao").gameObject;
            if (tiaoObj)
            {
                if (data.determineAppear)
                {
                    m_bIsShowEnterGold = true;
                    tiaoObj.SetActive(true);
                }
                else if (GameController.m_gameControl != null)
                {
                    // The chance builds up across tiles. With percent 0.2, the first tile needs a
                    // roll of 0–99 below 20. If that fails, the next adds 0.2 more and needs a
                    // roll below 40, and so on.
                    GameController.m_gameControl.m_fShowGoldPercent+= data.percent;
					int randomValue=UnityEngine.Random.Range(0, 100);
					if(randomValue<100f*GameController.m_gameControl.m_fShowGoldPercent)
                    {
                        tiaoObj.SetActive(true);
                        m_bIsShowEnterGold = true;
                        // The sum restarts from zero only when a tile actually shows, so later
                        // tiles start building the chance again.
                        GameController.m_gameControl.m_fShowGoldPercent = 0.0f;
                    }
                    else{

                        tiaoObj.SetActive(false);
                        m_bIsShowEnterGold = false;

                    }
                }
            }
        }

        m_fHideDistance = 50;

        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }
        initMaterial(data.titleChangeID);
        // Cleared last, so a tile that was hidden and marked by the training-mode event can be
        // entered again after it is re-initialized.
        m_IsEnter = false;
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }

        if (data.determineAppear)
        {

        }
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Tile_EnterGoldLevelData>(info);
    }


    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public override void TriggerEnter(Ball ball)
    {
        // A tile whose tiao stayed hidden ignores the ball entirely.
        if(!m_bIsShowEnterGold)
        {
            return;
        }
        if (!GameLauncher._gameLancher.isDebug && !m_IsEnter)
        {
            m_IsEnter = true;

            RevertMap.LoadGoldLevel();

            Ball.theBall.GoldLevelUp();

            EventDispatcher.Instance.InvokeTrigger(EventNameList.DeployCamera, new DeployCameraData(Trigger_MoveCameraType.FixedBall, GameDataModule.m_ListMoveCameraData[16]));

            CameraManager.cameraManager.cameraShake.EffectCamera(2, 0.2f);
        }
    }
}
