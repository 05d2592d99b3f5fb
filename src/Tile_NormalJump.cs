using System;
using UnityEngine;

/// <summary>
/// 跳跃块: a tap while the ball is on it makes the ball jump ahead along its heading.
/// </summary>
public class Tile_NormalJump : BaseTile
{
    [Serializable]
    public struct Tile_NormalJumpData
    {
        public changeShadeID titleChangeID;
        //跳跃距离
        public float m_jumpDistance;
        //跳跃高度
        public float m_jumpY;
        public bool m_isCameraFollowJump;
    }

    public Tile_NormalJumpData data;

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
        data = JsonUtility.FromJson<Tile_NormalJumpData>(info);
        // Unset distances and heights take a three-tile jump one unit high.
        if (data.m_jumpDistance <= 0)
        {
            data.m_jumpDistance = 3;
        }
        if (data.m_jumpY <= 0)
        {
            data.m_jumpY = 1;
        }
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public void BallJump(Ball ball)
    {
        Vector3 beginPos = ball.transform.position;
        Vector3 dir = ball.transform.forward;
        ball.CallBeginJump(beginPos, beginPos + dir * data.m_jumpDistance, dir, data.m_jumpY, Ball.JumpType.Normal);
    }
}
