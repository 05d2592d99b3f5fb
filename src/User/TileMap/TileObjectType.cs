namespace User.TileMap
{
    /// <summary>
    /// The piece categories, in the order of SubstanceData.m_type.
    /// </summary>
    public enum TileObjectType
    {
        Tile,
        Enemy,
        Midground,
        Trigger,
        Midi,
    }
}
