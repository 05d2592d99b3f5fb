/// <summary>
/// EventSystem ids of user data, cast to int (see EventNameList for the id space).
/// </summary>
public enum enUserEvent
{
    EnumD_To_C_Skin_List = 1000,
}
