/// <summary>
/// How ViewTools.GenerateImgNum lines the digits up on their parent.
/// </summary>
public enum LabelAnchor
{
    LabelAnchor_Left,
    LabelAnchor_Center,
    LabelAnchor_Right,
}
