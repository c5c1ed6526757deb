using UnityEngine;

/// <summary>
/// 新手引导管理: whether the tutorial is on, and the lessons it drives: they start with each run,
/// hear the tutorial messages and are updated every unpaused frame.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager m_pIns = null;

    public bool m_Enable = false;

    /// <summary>
    /// Set at each restart: the free package may be offered again.
    /// </summary>
    public bool ShowFreePackageState = false;

    public TutorialBase[] TutorialLst;

    void Awake()
    {
        m_pIns = this;
    }

    void Update()
    {
        if (!m_Enable || GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        foreach (TutorialBase tutorial in TutorialLst)
        {
            tutorial.ProcessLogic();
        }
    }

    public void StartTutorial()
    {
        if (!m_Enable)
        {
            return;
        }
        foreach (TutorialBase tutorial in TutorialLst)
        {
            tutorial.StartTutorial();
        }
    }

    public void ResetAllTutorial()
    {
        foreach (TutorialBase tutorial in TutorialLst)
        {
            tutorial.ResetTutorial();
        }
    }

    public void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        if (!m_Enable)
        {
            return;
        }
        foreach (TutorialBase tutorial in TutorialLst)
        {
            tutorial.ProcessMessage(msg);
        }
    }

    /// <summary>
    /// The boss race of the tutorial: its dialogs have been reached.
    /// </summary>
    public bool IsBossTutorial()
    {
        return m_Enable && TutorialDialogManager.m_pIns.DialogIndex >= TutorialDialogManager.m_pIns.TutorialBossNode;
    }

    /// <summary>
    /// In the tutorial the boss only comes in its own race.
    /// </summary>
    public bool GetEnableDeathAppear()
    {
        return IsBossTutorial();
    }
}
