/*
 * Gives every trigger element a shared base: empty virtual enter, stay and exit hooks for
 * subclasses to override, and a per-update distance check. UpdateElement runs the base update and
 * then hideOrShowMode, which measures the ball's distance on the ground plane and switches the
 * object off beyond 50 units and back on within 50. m_tileStatus records which of the two states
 * the object is in, so SetActive runs only when the state changes.
 */
using UnityEngine;

public class BaseTriggerBox : BaseElement {
    /// <summary>
    /// 人物距离
    /// </summary>
    public float _distance;
     
    #region Tile生成对象事件处理

    public TileShowStatus m_tileStatus;

    public override void Initialize() {
        base.Initialize();
        m_tileStatus = TileShowStatus.ShowTile;
    }

    //获取物体类型
    public override User.TileMap.TileObjectType GetTileObjectType { get { return User.TileMap.TileObjectType.Trigger; } }
    #endregion

    #region 触发器事件处理

    public virtual void TriggerEnter(Ball ball) { }
    public virtual void TriggerEnter(Collider collider) { }
    public virtual void TriggerStay(Collider collider) { }
    public virtual void TriggerExit(Ball ball) { }

    public void hideOrShowMode() {
        //获取小球的位置，只获取X和Z值，不要Y值
        Vector3 roleV3 = new Vector3(Ball.BallPosition.x, 0, Ball.BallPosition.z);

        //获取当前物体的位置
        Vector3 tempV3 = new Vector3(this.transform.position.x, 0, this.transform.position.z);

        // Y is zeroed on both points so height is ignored. For example, the ball at (0,5,0) and
        // the trigger at (30,0,40) are 50 apart, and a shown trigger stays shown because the hide
        // test needs more than 50.
        _distance = Vector3.Distance(roleV3, tempV3);

        switch (m_tileStatus) {
            //隐藏状态
            case TileShowStatus.HideTile:
                if (Vector3.Distance(roleV3, tempV3) <= 50) {
                    this.gameObject.SetActive(true);
                    m_tileStatus = TileShowStatus.ShowTile;
                }
                break;
            //显示状态
            case TileShowStatus.ShowTile:
                if (Vector3.Distance(roleV3, tempV3) > 50) {
                    this.gameObject.SetActive(false);
                    m_tileStatus = TileShowStatus.HideTile;
                }
                break;
        }
    }

    public override void UpdateElement() {
        base.UpdateElement();
        hideOrShowMode();
    }
    #endregion
}
