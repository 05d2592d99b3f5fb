// Stand-in for Unity's Gizmos and GUILayout (editor and debug drawing): nothing is drawn, no button is ever pressed.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }
    }

    public static class GUILayout
    {
        public static void Space(float pixels)
        {
        }

        public static bool Button(string text)
        {
            return false;
        }
    }
}
