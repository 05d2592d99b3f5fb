/// <summary>
/// EventSystem id of the gold pickup (see EventNameList for the id space). Global, so that it wins
/// over UnityEngine.EventType in the game's files.
/// </summary>
public static class EventType
{
    // Sent by the gold pickup (TriggerGold): the HUD counts a coin.
    public const int OnGetDien = EventNameID.EVENT_ADD_GOLD;
}
