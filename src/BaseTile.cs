using UnityEngine;

/// <summary>
/// A piece of the path the ball runs on. Its ground is the child "collider"; the ball finds the
/// tile through that collider's parent.
/// </summary>
public class BaseTile : BaseElement
{
    public Transform m_model;
    //超出该距离隐藏
    public float m_fHideDistance = 50f;
    //点亮距离
    public float m_fLightenDiatance = 3f;
    //跳跃落地高度
    public float m_resetY;
    public TileShowStatus m_tileStatus;

    private Transform m_collider;

    public Transform M_collider
    {
        get
        {
            if (m_collider == null)
            {
                m_collider = transform.Find("collider");
            }
            return m_collider;
        }
    }

    public override User.TileMap.TileObjectType GetTileObjectType { get { return User.TileMap.TileObjectType.Tile; } }

    public override void Initialize()
    {
        base.Initialize();
        m_tileStatus = TileShowStatus.ShowTile;
        // The ball runs 0.75 above the ground collider; a jump that sinks onto this tile stops there.
        m_resetY = (M_collider != null ? M_collider.position.y : transform.position.y) + 0.75f;
    }

    /// <summary>
    /// Shown within m_fHideDistance of the ball on the XZ plane, hidden beyond it.
    /// </summary>
    public void hideOrShowMode()
    {
        Vector3 roleV3 = new Vector3(Ball.BallPosition.x, 0, Ball.BallPosition.z);
        Vector3 tempV3 = new Vector3(transform.position.x, 0, transform.position.z);
        float distance = Vector3.Distance(roleV3, tempV3);
        switch (m_tileStatus)
        {
            case TileShowStatus.HideTile:
                if (distance <= m_fHideDistance)
                {
                    gameObject.SetActive(true);
                    m_tileStatus = TileShowStatus.ShowTile;
                }
                break;
            case TileShowStatus.ShowTile:
                if (distance > m_fHideDistance)
                {
                    gameObject.SetActive(false);
                    m_tileStatus = TileShowStatus.HideTile;
                }
                break;
        }
    }

    /// <summary>
    /// The height fog of the tile's materials starts at the given local height.
    /// </summary>
    public void ChangeFogPos(Vector3 localPos)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].material != null)
            {
                renderers[i].material.SetFloat("_FogYStartPos", localPos.y);
            }
        }
    }

    /// <summary>
    /// Gives the tile's shaders their shade: the level's setting, or the first tile shade when
    /// neither the level nor the prefab names one.
    /// </summary>
    public void initMaterial(changeShadeID titleChangeID)
    {
        changeShader[] changes = GetComponentsInChildren<changeShader>(true);
        for (int i = 0; i < changes.Length; i++)
        {
            if (titleChangeID == changeShadeID.ChangeNone && changes[i].changeID == changeShadeID.ChangeNone)
            {
                changes[i].changeID = changeShadeID.ChangeTileShadeID1;
            }
            else if (titleChangeID != changeShadeID.ChangeNone)
            {
                changes[i].changeID = titleChangeID;
            }
            changes[i].Init();
        }
    }

    public virtual void TriggerEnter(Ball ball)
    {
    }

    public virtual void TriggerEnter(Collider collider)
    {
    }

    public virtual void TriggerExit(Ball ball)
    {
    }

    //小球落到该块上
    public virtual void HitEnter(Collider collider)
    {
    }

    //点击操作该块
    public virtual void DoHandle()
    {
    }

    public virtual void ChangeSceneUV()
    {
    }

    /// <summary>
    /// A re-enabled tile takes the current scene colours once it is active.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (GameLauncher._gameLancher == null)
        {
            return;
        }
        changeShader[] changes = GetComponentsInChildren<changeShader>(true);
        for (int i = 0; i < changes.Length; i++)
        {
            GameLauncher._gameLancher.colorList.DoQueueShader(changes[i]);
        }
    }

    protected virtual void PlayAudio()
    {
        MusicController.PlayAudio(CommonDefine.Audio_Right);
    }

    //操作成功的反馈
    public void TriggerEffect()
    {
        PlayAudio();
    }

    //小球到达该块的反馈: plain tiles show nothing on landing
    public void BallTriggerEffect()
    {
    }

    //操作错误的反馈
    // (the ball already plays the error sound and effect)
    public void TriggerErrorEffect()
    {
    }
}
