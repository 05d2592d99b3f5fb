using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One level as the tile-map editor saves it: its grids, each with cells of placed pieces.
/// Kept as Resources/TileMap/&lt;name&gt;.json and read with JsonUtility.
/// </summary>
[Serializable]
public class TileMapScripTable
{
    public List<GridData> m_gridDatas = new List<GridData>();
}

/// <summary>
/// A grid of the level: where it stands, its size, the grids it hangs from (indices into
/// m_gridDatas) and its cells.
/// </summary>
[Serializable]
public class GridData
{
    public int m_id;
    public int m_height;
    public int m_width;
    public Vector3 m_position;
    public Vector3 m_rotation;
    public float m_samplingIntervalUp;
    public float m_samplingIntervalDown;
    public List<int> m_parentIds = new List<int>();
    public List<GridCellData> m_gridCellDatas = new List<GridCellData>();
    //运行时由列表重建
    [NonSerialized]
    public Dictionary<Point, GridCellData> m_gridCellDatasDictionary;
}

/// <summary>
/// One cell of a grid and the pieces placed on it.
/// </summary>
[Serializable]
public class GridCellData
{
    public Point m_point;
    public List<SubstanceData> m_substanceDatas = new List<SubstanceData>();
}

/// <summary>
/// One placed piece: its category (User.TileMap.TileObjectType as int), its brush id in that
/// category, its world pose and the JSON its element reads.
/// </summary>
[Serializable]
public class SubstanceData
{
    public int m_type;
    public int m_id;
    public Vector3 m_position;
    public Vector3 m_rotation;
    public Vector3 m_scale = Vector3.one;
    public User.LightingMap.LightingMapSubstanceGroupData m_lightingMapSubstanceGroupData;
    public string m_saveAttributes = "{}";
}

/// <summary>
/// A cell's place in its grid; a value, so it can key the cell dictionary.
/// </summary>
[Serializable]
public struct Point : IEquatable<Point>
{
    public int m_x;
    public int m_y;

    public bool Equals(Point other)
    {
        return m_x == other.m_x && m_y == other.m_y;
    }

    public override bool Equals(object obj)
    {
        return obj is Point && Equals((Point)obj);
    }

    public override int GetHashCode()
    {
        return m_x * 397 ^ m_y;
    }
}

public static class TileMapScripTableExtended
{
    /// <summary>
    /// The cells keyed by their point; a later cell on the same point replaces the earlier one.
    /// </summary>
    public static Dictionary<Point, GridCellData> ListToDictionary(List<GridCellData> cells)
    {
        Dictionary<Point, GridCellData> dic = new Dictionary<Point, GridCellData>();
        for (int i = 0; i < cells.Count; i++)
        {
            dic[cells[i].m_point] = cells[i];
        }
        return dic;
    }
}

/// <summary>
/// A grid node of a built level (layer TileMapGrid).
/// </summary>
public class Grid : MonoBehaviour
{
    public int m_id;
    public int m_x;
    public int m_y;
    public float m_samplingIntervalUp;
    public float m_samplingIntervalDown;
    public List<Grid> m_parentGrids;
}

/// <summary>
/// A built level: its root and the elements spawned from the level pool.
/// </summary>
public class LevelInfo
{
    public GameObject LevelGridParentObj;
    public List<BaseElement> elementList = new List<BaseElement>();
}
