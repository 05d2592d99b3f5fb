// Stand-in for Unity's Animator (nothing animates): it keeps the state it was told to play and its parameters.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Only a name and a length, which a prefab fills:
    // Animator{"runtimeAnimatorController":{"animationClips":[{"name":"Cam","length":2}]}}
    [Serializable]
    public class AnimationClip
    {
        public string name;
        public float length;
    }

    [Serializable]
    public class RuntimeAnimatorController
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class Animator : Behaviour
    {
        [SerializeField]
        RuntimeAnimatorController m_Controller;

        [SerializeField]
        float m_Speed = 1f;

        readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> m_ints = new Dictionary<string, int>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        // The state last given to Play, null before.
        public string currentState { get; private set; }

        public void Play(string stateName)
        {
            currentState = stateName;
        }

        public void SetBool(string name, bool value)
        {
            m_bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool b;
            return m_bools.TryGetValue(name, out b) && b;
        }

        // A trigger is a bool that stays set (nothing consumes it here).
        public void SetTrigger(string name)
        {
            m_bools[name] = true;
        }

        public void SetFloat(string name, float value)
        {
            m_floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float f;
            return m_floats.TryGetValue(name, out f) ? f : 0f;
        }

        public void SetInteger(string name, int value)
        {
            m_ints[name] = value;
        }

        public int GetInteger(string name)
        {
            int i;
            return m_ints.TryGetValue(name, out i) ? i : 0;
        }
    }
}
