using UnityEngine;

/// <summary>
/// Every piece a level places: RevertMap spawns it, calls Read with its saved JSON, sets its grid
/// and calls Initialize; then UpdateElement runs every frame while its level is loaded.
/// </summary>
public abstract class BaseElement : MonoBehaviour
{
    //所在的网格
    public Transform groupTransform;
    //笔刷编号
    public int m_id;
    //网格坐标
    public Point point;

    public virtual void Initialize()
    {
    }

    public virtual void UpdateElement()
    {
    }

    //读取编辑器保存的数据
    public virtual void Read(string info)
    {
    }

    public virtual string Write()
    {
        return string.Empty;
    }

    public virtual void Reset()
    {
    }

    public abstract User.TileMap.TileObjectType GetTileObjectType { get; }
}
