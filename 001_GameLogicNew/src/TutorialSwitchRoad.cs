/// <summary>
/// 换道教学: the first left and the first right warning before a turn each slow the runner down
/// to a stop until the player changes lane that way (TutorialTurn shows the arrow).
/// </summary>
public class TutorialSwitchRoad : TutorialBase
{
    public static bool LeftTutorialFlag = false;
    public static bool RightTutorialFlag = false;

    public override void ResetTutorial()
    {
        base.ResetTutorial();
        LeftTutorialFlag = false;
        RightTutorialFlag = false;
        RoleControl.MoveLeftTutorialFinishFlag = false;
        RoleControl.MoveRightTutorialFinishFlag = false;
    }

    public override void ProcessLogic()
    {
        base.ProcessLogic();
        if (m_pState == TUTORIAL_STATE.DOING && RoleControl.MoveLeftTutorialFinishFlag && RoleControl.MoveRightTutorialFinishFlag)
        {
            EndTutorial();
        }
    }

    public override void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        base.ProcessMessage(msg);
        if (TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            return;
        }
        if (msg == TUTORIAL_MESSAGE.SHOW_TIP_LEFT && !LeftTutorialFlag && !RoleControl.MoveLeftTutorialFinishFlag)
        {
            LeftTutorialFlag = true;
            m_pState = TUTORIAL_STATE.DOING;
            RoleControl.m_pIns.TutorialSlowDown();
        }
        else if (msg == TUTORIAL_MESSAGE.SHOW_TIP_RIGHT && !RightTutorialFlag && !RoleControl.MoveRightTutorialFinishFlag)
        {
            RightTutorialFlag = true;
            m_pState = TUTORIAL_STATE.DOING;
            RoleControl.m_pIns.TutorialSlowDown();
        }
    }
}
