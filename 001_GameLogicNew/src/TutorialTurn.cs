/*
 * Teaches turning. While preparing, it shows both turn arrows once the base timer passes 4 and
 * hides them at 7, switching to the doing phase. After that it answers turn and death messages
 * with arrow and try-again cues, and plays a nice-job cue when the tutorial ends.
 */
using UnityEngine;

public class TutorialTurn : TutorialBase
{
    /// <summary>
    /// Timer value from the previous ProcessLogic call. Comparing it with m_Timer fires each
    /// threshold only on the call that crosses it; for example, 3.98 then 4.01 shows the arrows
    /// once.
    /// </summary>
    private float m_lastTime;
    public GameObject m_LeftArrow;
    public GameObject m_RightArrow;
    public GameObject m_TryAgainTip;
    public GameObject m_NiceJobTip;

    public override void ResetTutorial()
    {
        base.ResetTutorial();
        m_LeftArrow.SetActive(false);
        m_RightArrow.SetActive(false);
        m_TryAgainTip.SetActive(false);
        m_NiceJobTip.SetActive(false);
    }

    public override void StartTutorial()
    {
        base.StartTutorial();
    }

    public override void ProcessLogic()
    {
        base.ProcessLogic();

        if (m_pState == TUTORIAL_STATE.PREPARE)
        {
            if (m_lastTime < 4 && m_Timer >= 4)
            {
                //显示左右转箭头
                ShowTips();
            }
            if (m_lastTime < 7 && m_Timer >= 7)
            {
                //隐藏左右转箭头，状态改为doing
                HideTips();
                // The timer restarts at 0 for the doing phase.
                m_Timer = 0;
                m_pState = TUTORIAL_STATE.DOING;
            }
        }

        m_lastTime = m_Timer;
    }

    public override void EndTutorial()
    {
        base.EndTutorial();
        ShowNiceJob();
    }

    /// <summary>
    /// A retry skips the prepare phase and goes straight back to doing.
    /// </summary>
    public override void RetryTutorial()
    {
        base.RetryTutorial();
        m_pState = TUTORIAL_STATE.DOING;
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);

        // Turn arrows appear only in the doing phase; a death shows the retry tip unless the
        // tutorial is finished.
        switch (msg)
        {
            case TUTORIAL_MESSAGE.SHOW_TIP_LEFT:
                if(m_pState == TUTORIAL_STATE.DOING)
                {
                    ShowLeftArrow();
                }
                break;
            case TUTORIAL_MESSAGE.SHOW_TIP_RIGHT:
                if (m_pState == TUTORIAL_STATE.DOING)
                {
                    ShowRightArrow();
                }
                break;
            case TUTORIAL_MESSAGE.HERO_DIE:
                if(m_pState != TUTORIAL_STATE.FINISH)
                {
                    ShowTryAgainTip();
                }
                break;
        }
    }

    void ShowTips()
    {
        m_LeftArrow.SetActive(true);
        m_RightArrow.SetActive(true);
        m_LeftArrow.animation.Play("LeftArrowInit");
        m_RightArrow.animation.Play("RightArrowInit");
    }

    void HideTips()
    {
        m_LeftArrow.SetActive(false);
        m_RightArrow.SetActive(false);
    }

    void ShowLeftArrow()
    {
        m_LeftArrow.SetActive(true);
        m_LeftArrow.animation.Play("ShowLeftArrow");
    }

    void ShowRightArrow()
    {
        m_RightArrow.SetActive(true);
        m_RightArrow.animation.Play("ShowRightArrow");
    }

    void ShowTryAgainTip()
    {
        m_TryAgainTip.animation.Play();
    }

    void ShowNiceJob()
    {
        m_NiceJobTip.animation.Play();
    }
}
