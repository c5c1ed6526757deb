using UnityEngine;

/// <summary>
/// 磁铁教学: when the tutorial road's magnet comes near, the game stops for the dialogs that show it;
/// closing the second lets the run go on to take it, and the tutorial's key node is reached.
/// </summary>
public class TutorialMagnet : TutorialBase
{
    private static readonly int MAGNET_DIALOG = 10;         // "快看，这是自动吸收金币的磁铁！……"
    private static readonly float TIP_DISTANCE = 20f;

    public override void ProcessLogic()
    {
        base.ProcessLogic();
        if (m_pState != TUTORIAL_STATE.PREPARE || TutorialDialogManager.m_pIns.DialogIndex != MAGNET_DIALOG)
        {
            return;
        }
        float runnerZ = RoleControl.m_pIns.transform.position.z;
        foreach (RoadItem item in SceneBuilder.m_pIns.GetComponentsInChildren<RoadItem>())
        {
            float ahead = item.transform.position.z - runnerZ;
            if (item.ItemType == GameLogicNew.ItemLogic.ItemType.ICPMagnet && ahead > 0f && ahead < TIP_DISTANCE)
            {
                EndTutorial();
                GameUIController.m_pIns.PauseGame(true);
                TutorialDialogManager.m_pIns.TutorialDialogLogic();
                return;
            }
        }
    }
}
