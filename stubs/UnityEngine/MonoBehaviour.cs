// Stand-in for UnityEngine.MonoBehaviour (no Unity here): messages by reflection, invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Time, EndOfFrame, Fixed, Other }

        internal readonly MonoBehaviour m_owner;
        internal readonly string m_name;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal Wait m_wait;
        internal float m_until;
        internal Coroutine m_other;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            m_owner = owner;
            m_name = name;
            m_stack.Push(routine);
        }

        internal bool Ready(Wait phase)
        {
            if (m_done)
            {
                return false;
            }
            switch (m_wait)
            {
                case Wait.Time:
                    return phase == Wait.Frame && Time.time >= m_until;
                case Wait.Other:
                    return phase == Wait.Frame && m_other.m_done;
                default:
                    return phase == m_wait;
            }
        }

        // Runs the routine up to its next yield.
        internal void Step()
        {
            while (m_stack.Count > 0)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.ToString());
                    m_done = true;
                    return;
                }
                if (!more)
                {
                    m_stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator)
                {
                    m_stack.Push((IEnumerator)y);
                    continue;
                }
                m_wait = Wait.Frame;
                if (y is WaitForSeconds)
                {
                    m_wait = Wait.Time;
                    m_until = Time.time + ((WaitForSeconds)y).m_seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    m_wait = Wait.EndOfFrame;
                }
                else if (y is WaitForFixedUpdate)
                {
                    m_wait = Wait.Fixed;
                }
                else if (y is Coroutine)
                {
                    m_wait = Wait.Other;
                    m_other = (Coroutine)y;
                }
                return;
            }
            m_done = true;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_enabledCalled;
        internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();
        internal readonly List<Invocation> m_invokes = new List<Invocation>();

        internal sealed class Invocation
        {
            public string name;
            public float time;
            public float repeat;
        }

        internal void Activate()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                PlayerLoop.Register(this);
                Messages.Send(this, "Awake", null);
            }
            if (enabled && !m_enabledCalled && IsAlive && gameObject.Live)
            {
                m_enabledCalled = true;
                Messages.Send(this, "OnEnable", null);
            }
        }

        internal void Deactivate()
        {
            if (m_enabledCalled)
            {
                m_enabledCalled = false;
                Messages.Send(this, "OnDisable", null);
            }
            StopAllCoroutines();
            CancelInvoke();
        }

        internal void EnabledChanged()
        {
            if (!m_awoken || !gameObject.Live)
            {
                return;
            }
            if (enabled && !m_enabledCalled)
            {
                m_enabledCalled = true;
                Messages.Send(this, "OnEnable", null);
            }
            else if (!enabled && m_enabledCalled)
            {
                m_enabledCalled = false;
                Messages.Send(this, "OnDisable", null);
            }
        }

        internal void Destroyed()
        {
            if (m_awoken)
            {
                Messages.Send(this, "OnDestroy", null);
            }
            m_coroutines.Clear();
            m_invokes.Clear();
        }

        internal bool Running
        {
            get { return IsAlive && m_awoken && enabled && gameObject.Live; }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Messages.Find(GetType(), methodName).FirstOrDefault();
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : null;
            return StartCoroutine((IEnumerator)m.Invoke(this, args), methodName);
        }

        Coroutine StartCoroutine(IEnumerator routine, string name)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, name);
            m_coroutines.Add(c);
            PlayerLoop.Register(this);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in m_coroutines.Where(c => c.m_name == methodName).ToList())
            {
                c.m_done = true;
                m_coroutines.Remove(c);
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_done = true;
                m_coroutines.Remove(routine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in m_coroutines)
            {
                c.m_done = true;
            }
            m_coroutines.Clear();
        }

        /// <summary>
        /// A coroutine on a behaviour whose enabled is false is kept but not stepped until it is
        /// enabled again, unlike Unity, where such coroutines keep running and only deactivating
        /// the object or destroying the behaviour stops them.
        /// </summary>
        internal void RunCoroutines(Coroutine.Wait phase)
        {
            foreach (Coroutine c in m_coroutines.ToList())
            {
                if (c.Ready(phase) && Running)
                {
                    c.Step();
                }
                if (c.m_done)
                {
                    m_coroutines.Remove(c);
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            InvokeRepeating(methodName, time, 0f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            m_invokes.Add(new Invocation { name = methodName, time = Time.time + time, repeat = repeatRate });
            PlayerLoop.Register(this);
        }

        public void CancelInvoke()
        {
            m_invokes.Clear();
        }

        public void CancelInvoke(string methodName)
        {
            m_invokes.RemoveAll(i => i.name == methodName);
        }

        internal void RunInvokes()
        {
            foreach (Invocation i in m_invokes.OrderBy(x => x.time).ToList())
            {
                if (!m_invokes.Contains(i) || Time.time < i.time || !IsAlive || !gameObject.Live)
                {
                    continue;
                }
                if (i.repeat > 0f)
                {
                    i.time += i.repeat;
                }
                else
                {
                    m_invokes.Remove(i);
                }
                Messages.Send(this, i.name, null);
            }
        }
    }
}
