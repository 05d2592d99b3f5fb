using UnityEngine;

/// <summary>
/// Places UI over 3D objects.
/// </summary>
public static class ExtensionOP
{
    // The point of the UI camera's world that shows on screen where worldCamera shows worldPos.
    public static Vector3 PositionBy3DWorldPosition(Camera worldCamera, Camera uiCamera, Vector3 worldPos)
    {
        Vector3 screen = worldCamera.WorldToScreenPoint(worldPos);
        screen.z = 0f;
        return uiCamera.ScreenToWorldPoint(screen);
    }
}
