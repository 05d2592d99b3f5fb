/// <summary>
/// The kinds of text tip (ViewTools.WarningTips).
/// </summary>
public enum LabelTipsType
{
    Fixed,
    Floating,
}
