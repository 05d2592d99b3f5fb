// Stand-in for Unity's KeyCode and TouchPhase enums (Unity's numbers), used by Input.
namespace UnityEngine
{
    // Only the keys the game asks about.
    public enum KeyCode
    {
        Space = 32,
        J = 106,
    }

    public enum TouchPhase
    {
        Began = 0,
        Stationary = 2,
        Ended = 3,
    }
}
