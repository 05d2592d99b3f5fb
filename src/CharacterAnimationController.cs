using UnityEngine;

/// <summary>
/// 角色动画: plays the state named by ChangeAnimation on the animator of the ball's skin.
/// Init runs each time a skin is spawned.
/// </summary>
public class CharacterAnimationController : MonoBehaviour
{
    private Animator m_animator;

    public void Init()
    {
        m_animator = GetComponentInChildren<Animator>();
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.ChangeAnimation, ChangeAnimation);
        EventDispatcher.Instance.AddListenerTrigger(EventNameList.ChangeAnimation, ChangeAnimation);
    }

    void ChangeAnimation(object animName)
    {
        if (m_animator != null)
        {
            m_animator.Play((string)animName);
        }
    }

    public void Reset()
    {
        ChangeAnimation("idle");
    }

    public void RemoveEvent()
    {
        EventDispatcher.Instance.RemoveListenerTrigger(EventNameList.ChangeAnimation, ChangeAnimation);
    }
}
