// Stand-in for Unity's frame loop and Time (no Unity here): the host or a test calls PlayerLoop.Tick once a frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float smoothDeltaTime
        {
            // Gives deltaTime unchanged in this stub, while Unity returns a smoothed average of
            // recent frame times.
            get { return deltaTime; }
        }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class PlayerLoop
    {
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static float s_fixedAccumulator;

        internal static void Register(MonoBehaviour mb)
        {
            if (!s_behaviours.Contains(mb))
            {
                s_behaviours.Add(mb);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        // A new start: forgets the scene, the clock, the input and the saved data read so far.
        public static void Reset()
        {
            GameObject.ClearScene();
            PlayerPrefs.Reload();
            s_behaviours.Clear();
            s_destroys.Clear();
            s_fixedAccumulator = 0f;
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = Time.realtimeSinceStartup = 0f;
            Time.frameCount = 0;
            Input.Clear();
        }

        // Runs the given number of seconds as frames of 1/60 s.
        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds * 60f);
            for (int i = 0; i < frames; i++)
            {
                Tick(1f / 60f);
            }
        }

        // One frame: Start, fixed steps with physics, Update, coroutines and invokes, LateUpdate, end of frame, destroys.
        public static void Tick(float dt)
        {
            Input.NextFrame();
            RunStarts();
            float scaled = dt * Time.timeScale;
            s_fixedAccumulator += scaled;
            // Unlike Unity, nothing here caps how many fixed steps one long frame runs (Unity
            // bounds them through Time.maximumDeltaTime), and Time.time is not moved to the fixed
            // clock while they run.
            while (s_fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                s_fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
                foreach (MonoBehaviour mb in Live())
                {
                    mb.RunCoroutines(Coroutine.Wait.Fixed);
                }
            }
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = scaled;
            Time.time += scaled;
            Time.unscaledTime += dt;
            // Grows by the frame time passed in, whereas in Unity it follows the real clock
            // whatever the frames report.
            Time.realtimeSinceStartup += dt;
            RunStarts();
            Send("Update");
            foreach (MonoBehaviour mb in Live())
            {
                mb.RunInvokes();
                mb.RunCoroutines(Coroutine.Wait.Frame);
            }
            Send("LateUpdate");
            foreach (MonoBehaviour mb in Live())
            {
                mb.RunCoroutines(Coroutine.Wait.EndOfFrame);
            }
            RunDestroys();
            Time.frameCount++;
        }

        // The end of the program: OnApplicationQuit to every running behaviour.
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.Running)
                {
                    Messages.Send(mb, "OnApplicationQuit", null);
                }
            }
        }

        static List<MonoBehaviour> Live()
        {
            s_behaviours.RemoveAll(mb => !mb.IsAlive);
            return s_behaviours.ToList();
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (!mb.m_started && mb.Running)
                {
                    mb.m_started = true;
                    Messages.Send(mb, "Start", null);
                }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Live())
            {
                if (mb.m_started && mb.Running)
                {
                    Messages.Send(mb, message, null);
                }
            }
        }

        static void RunDestroys()
        {
            var due = s_destroys.Where(d => d.Value <= Time.time).ToList();
            s_destroys.RemoveAll(d => d.Value <= Time.time);
            foreach (var d in due)
            {
                if (d.Key)
                {
                    d.Key.DoDestroy();
                }
            }
        }
    }
}
