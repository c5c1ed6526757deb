using UnityEngine;

/// <summary>
/// 打 Boss 教学: the tutorial's boss race. Once its first dialog (shown when the boss comes out) is closed, the
/// dialog "追上了大坏蛋" ends the boss's entrance; a hero beaten in the chase ("被打败了？别灰心") is revived to go on;
/// the boss beaten or run away (DEATH_DIE) ends the tutorial: the run is left for the init panel, the tutorial is
/// switched off and saved so, and the closing dialogs are shown there.
/// </summary>
public class TutorialBoss : TutorialBase
{
    private static readonly int CLOSING_DIALOG = 23;        // "度度真聪明，你已经掌握了比赛的要领。"

    public override void ProcessLogic()
    {
        base.ProcessLogic();
        if (CameraFocus.BossAnimStart && TutorialDialogManager.m_pIns.DialogIndex == TutorialDialogManager.m_pIns.TutorialBossNode + 1)
        {
            TutorialDialogManager.m_pIns.TutorialDialogLogic();
        }
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);
        if (!TutorialManager.m_pIns.IsBossTutorial())
        {
            return;
        }
        if (msg == TUTORIAL_MESSAGE.HERO_DIE)
        {
            // The next fall in the chase gets the same word again.
            TutorialDialogManager.m_pIns.DialogIndex = TutorialDialogManager.m_pIns.TutorialBossNode + 2;
            GameUIController.m_pIns.Revive();
        }
        else if (msg == TUTORIAL_MESSAGE.DEATH_DIE)
        {
            GameUIController.m_pIns.ResetGame();
            UILogic.m_pIns.EndGameOpenPanel();
            UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
            TutorialManager.m_pIns.m_Enable = false;
            TutorialDialogManager.m_pIns.TutorialDialogLogicNew(CLOSING_DIALOG);
        }
    }
}
