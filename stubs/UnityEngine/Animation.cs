// Stand-in for Unity's Animator (nothing animates): it keeps the state it was told to play.
using System;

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

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        // The state last given to Play, null before.
        public string currentState { get; private set; }

        public void Play(string stateName)
        {
            currentState = stateName;
        }

        // Nothing reads the parameters here.
        public void SetBool(string name, bool value)
        {
        }
    }
}
