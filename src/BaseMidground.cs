using UnityEngine;

/// <summary>
/// 中景: scenery beside the path. It only reads its data; it is never ticked.
/// </summary>
public class BaseMidground : BaseElement
{
    public override User.TileMap.TileObjectType GetTileObjectType { get { return User.TileMap.TileObjectType.Midground; } }
}

/// <summary>
/// 音乐节点: a marker placed on the beat of the music.
/// </summary>
public class BaseMidi : BaseElement
{
    public override User.TileMap.TileObjectType GetTileObjectType { get { return User.TileMap.TileObjectType.Midi; } }
}
