/*
 * A plain tile whose settings are a Tile_NormalTileData, read from JSON and written back to it.
 * Data must be set before Initialize runs, because Initialize reads its titleChangeID.
 */
using UnityEngine;

/// <summary>
/// 普通块: plain ground. A tap on it turns the ball (Ball.handleNormalTile).
/// </summary>
public class NormalTile : BaseTile
{
    public Tile_NormalTileData data;

    public override void Initialize()
    {
        base.Initialize();
        m_model = transform.Find("model");
        initMaterial(data.titleChangeID);
    }

    public override void UpdateElement()
    {
        base.UpdateElement();
        // In debug mode hideOrShowMode is skipped on updates.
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
}
