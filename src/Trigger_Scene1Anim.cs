/*
 * Plays an Animator state on ball entry when no mount name is set, or on a PlaySceneAnim event
 * whose value equals the mount name; ResetSceneAnim plays "idle". The listeners live from Awake to
 * OnDestroy, but the Animator is only found in Initialize, so events that arrive before then play
 * nothing.
 */
using System;
using UnityEngine;

/// <summary>
/// 场景动画: plays m_animName on its Animator when the ball enters, or when a door opened with
/// the mount name m_mountName sends PlaySceneAnim; ResetSceneAnim puts it back to "idle".
/// </summary>
public class Trigger_Scene1Anim : BaseTriggerBox
{
    [Serializable]
    public struct Trigger_SceneAnimData
    {
        public string m_mountName;
        public string m_animName;
    }

    public Trigger_SceneAnimData data;

    private Animator m_animator;

    void Awake()
    {
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.PlaySceneAnim, PlaySceneAnim);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.ResetSceneAnim, ResetSceneAnim);
    }

    void OnDestroy()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.PlaySceneAnim, PlaySceneAnim);
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.ResetSceneAnim, ResetSceneAnim);
    }

    public override void Initialize()
    {
        base.Initialize();
        // Searches this object and its children; if none is found, Play ignores every call.
        m_animator = GetComponentInChildren<Animator>();
    }

    public override void Read(string info)
    {
        data = JsonUtility.FromJson<Trigger_SceneAnimData>(info);
    }

    public override string Write()
    {
        return JsonUtility.ToJson(data);
    }

    public override void TriggerEnter(Ball ball)
    {
        base.TriggerEnter(ball);
        // With a mount name set, entry does nothing and only the event plays the animation.
        if (string.IsNullOrEmpty(data.m_mountName))
        {
            Play(data.m_animName);
        }
    }

    void PlaySceneAnim(object mountName)
    {
        // The event value must be a string or null for the cast to succeed.
        if (!string.IsNullOrEmpty(data.m_mountName) && data.m_mountName == (string)mountName)
        {
            Play(data.m_animName);
        }
    }

    void ResetSceneAnim(object mValue)
    {
        Play("idle");
    }

    void Play(string animName)
    {
        if (m_animator != null && !string.IsNullOrEmpty(animName))
        {
            m_animator.Play(animName);
        }
    }
}
