using UnityEngine;

/// <summary>
/// 新手引导基类: one lesson of the tutorial, driven by TutorialManager. StartTutorial puts it in
/// PREPARE, and m_Timer counts the seconds spent in the current state while the lesson is on.
/// </summary>
public abstract class TutorialBase : MonoBehaviour
{
    protected float m_Timer = 0f;
    protected TUTORIAL_STATE m_pState = TUTORIAL_STATE.DISACTIVE;

    public virtual void ResetTutorial()
    {
        m_Timer = 0f;
        m_pState = TUTORIAL_STATE.DISACTIVE;
    }

    public virtual void StartTutorial()
    {
        m_Timer = 0f;
        m_pState = TUTORIAL_STATE.PREPARE;
    }

    public virtual void ProcessLogic()
    {
        if (m_pState != TUTORIAL_STATE.DISACTIVE && m_pState != TUTORIAL_STATE.FINISH)
        {
            m_Timer += Time.deltaTime;
        }
    }

    public virtual void EndTutorial()
    {
        m_pState = TUTORIAL_STATE.FINISH;
    }

    public virtual void RetryTutorial()
    {
        m_Timer = 0f;
        m_pState = TUTORIAL_STATE.PREPARE;
    }

    /// <summary>
    /// The hero dying in a lesson not yet finished sends it round again.
    /// </summary>
    public virtual void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        if (msg == TUTORIAL_MESSAGE.HERO_DIE && m_pState != TUTORIAL_STATE.DISACTIVE && m_pState != TUTORIAL_STATE.FINISH)
        {
            RetryTutorial();
        }
    }
}
