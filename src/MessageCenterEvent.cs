/// <summary>
/// EventSystem ids of pickups, cast to int (see EventNameList for the id space).
/// </summary>
public enum MessageCenterEvent
{
    // Sent by the diamond pickup (TriggerDiamond): the HUD counts a diamond.
    GET_GOLD = EventNameID.EVENT_ADD_DIAMOND,
    GETKEYIN3D = 700,
}
