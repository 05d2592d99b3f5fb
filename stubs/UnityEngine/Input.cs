// Stand-in for UnityEngine.Input (no device here): the host queues a tap, which is a touch and a mouse press for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly Queue<Vector2> s_taps = new Queue<Vector2>();
        static bool s_down;
        static bool s_up;
        static Vector2 s_position;

        // A tap at a screen point on the next frame (the frame after it, the finger lifts).
        public static void QueueTap(Vector2 position)
        {
            s_taps.Enqueue(position);
        }

        internal static void Clear()
        {
            s_taps.Clear();
            s_down = s_up = false;
        }

        internal static void NextFrame()
        {
            s_up = s_down;
            s_down = false;
            if (!s_up && s_taps.Count > 0)
            {
                s_position = s_taps.Dequeue();
                s_down = true;
            }
        }

        public static int touchCount
        {
            get { return s_down || s_up ? 1 : 0; }
        }

        public static Touch GetTouch(int index)
        {
            return new Touch { fingerId = 0, position = s_position, phase = s_down ? TouchPhase.Began : TouchPhase.Ended };
        }

        public static Vector3 mousePosition
        {
            get { return s_position; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_down;
        }

        // No keyboard here.
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }
}
