/*
 * Sets up a tile that shows or hides each frame outside debug mode. Its handleLevelup, called from
 * elsewhere, loads the next grid level and levels up the ball in classic mode at most once per
 * Initialize, then retargets and shakes the camera.
 */
using UnityEngine;

/// <summary>
/// 强制升级块: the ball reaching it always levels up (once per Initialize), without the
/// give-up count Tile_LevelUp waits for.
/// </summary>
public class Tile_LevelUpForced : BaseTile
{
    public Tile_NormalTileData data;

    private bool m_bEnter;

    public override void Initialize()
    {
        base.Initialize();
        m_model = transform.Find("model");
        m_fHideDistance = 50;
        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
        }
        // Cleared on every Initialize, so a reused tile can level up again.
        m_bEnter = false;
        initMaterial(data.titleChangeID);
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        if (!GameLauncher._gameLancher.isDebug)
        {
            hideOrShowMode();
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
        // Skipped in debug mode, after the first run, without a game controller, or outside
        // classic mode.
        if (!GameLauncher._gameLancher.isDebug && !m_bEnter && GameController.m_gameControl && GameController.m_gameControl.CurMode == GameMode.ClassicModel)
        {
            RevertMap.setLevelUp();
            RevertMap.setLevelUpConnectPos();

            GameController.m_gameControl.clearLevelUpData();

            RevertMap.LoadGridLevel(false, true);
            Ball.theBall.LevelUp();
            m_bEnter = true;

            // Index 15 of the shared move-camera list is read, so the list must hold at least 16
            // entries.
            EventDispatcher.Instance.InvokeTrigger(EventNameList.DeployCamera, new DeployCameraData(Trigger_MoveCameraType.Follow, GameDataModule.m_ListMoveCameraData[15]));

            CameraManager.cameraManager.cameraShake.EffectCamera(1, 0.7f);
        }
    }
}
