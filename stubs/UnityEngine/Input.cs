// Stand-in for UnityEngine.Input (no device here): the host queues taps, presses and releases of one finger,
// which is a touch and a mouse press.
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
        // What the host asks for, in order: a tap (down, then up the next frame), a press (down and
        // held), a release (the held finger lifts).
        enum Action { Tap, Press, Release }

        static readonly Queue<KeyValuePair<Action, Vector2>> s_actions = new Queue<KeyValuePair<Action, Vector2>>();
        static TouchPhase? s_phase;
        static bool s_tapping;
        static Vector2 s_position;

        // A tap at a screen point on the next frame (the frame after it, the finger lifts).
        public static void QueueTap(Vector2 position)
        {
            s_actions.Enqueue(new KeyValuePair<Action, Vector2>(Action.Tap, position));
        }

        // A finger put down at a screen point on the next frame and held until QueueRelease.
        public static void QueuePress(Vector2 position)
        {
            s_actions.Enqueue(new KeyValuePair<Action, Vector2>(Action.Press, position));
        }

        public static void QueueRelease()
        {
            s_actions.Enqueue(new KeyValuePair<Action, Vector2>(Action.Release, s_position));
        }

        internal static void Clear()
        {
            s_actions.Clear();
            s_phase = null;
        }

        internal static void NextFrame()
        {
            if (s_phase == TouchPhase.Began)
            {
                s_phase = s_tapping ? TouchPhase.Ended : TouchPhase.Stationary;
                return;
            }
            if (s_phase == TouchPhase.Ended)
            {
                s_phase = null;
            }
            if (s_actions.Count == 0)
            {
                return;
            }
            Action next = s_actions.Peek().Key;
            if (s_phase == null && next != Action.Release)
            {
                s_position = s_actions.Dequeue().Value;
                s_phase = TouchPhase.Began;
                s_tapping = next == Action.Tap;
            }
            else if (s_phase == TouchPhase.Stationary && next == Action.Release)
            {
                s_actions.Dequeue();
                s_phase = TouchPhase.Ended;
            }
            else if (next == Action.Release)
            {
                s_actions.Dequeue();
            }
        }

        public static int touchCount
        {
            get { return s_phase == null ? 0 : 1; }
        }

        public static Touch GetTouch(int index)
        {
            return new Touch { fingerId = 0, position = s_position, phase = s_phase ?? TouchPhase.Ended };
        }

        public static Vector3 mousePosition
        {
            get { return s_position; }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_phase == TouchPhase.Began;
        }

        // No keyboard here.
        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }
    }
}
