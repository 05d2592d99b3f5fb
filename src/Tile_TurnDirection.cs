using UnityEngine;

/// <summary>
/// 转向块: a tap while the ball is on it turns the ball to m_turnDirection (set per brush:
/// left, right, front, back). RevertMap spawns it unrotated.
/// </summary>
public class Tile_TurnDirection : BaseTile
{
    public TurnDirection m_turnDirection;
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

    /// <summary>
    /// After the turn the ball is put on the tile's centre line across its new heading, so the
    /// run goes on along the row of tiles.
    /// </summary>
    public void BallJump(Ball ball)
    {
        Vector3 pos = ball.transform.position;
        switch (m_turnDirection)
        {
            case TurnDirection.LEFT:
            case TurnDirection.RIGHT:
                pos.z = transform.position.z;
                break;
            case TurnDirection.FRONT:
            case TurnDirection.BACK:
                pos.x = transform.position.x;
                break;
        }
        ball.transform.position = pos;
        ball.followBallTransform.position = pos;
    }
}
