using UnityEngine;

/// <summary>
/// 攻击教学: when the first monster comes near, the game stops for the dialog that teaches the
/// tap attack (before it the runner cannot attack) and the tap tip shows; closing the dialog
/// hides the tip.
/// </summary>
public class TutorialAttack : TutorialBase
{
    public static TutorialAttack m_pIns = null;

    private static readonly int ATTACK_DIALOG = 9;          // "前面的小动物是这里的调皮鬼……"
    private static readonly float TIP_DISTANCE = 30f;

    public GameObject AttackTip;

    void Awake()
    {
        m_pIns = this;
    }

    public override void ResetTutorial()
    {
        base.ResetTutorial();
        AttackTip.SetActive(false);
    }

    public override void ProcessLogic()
    {
        base.ProcessLogic();
        if (m_pState != TUTORIAL_STATE.PREPARE || TutorialDialogManager.m_pIns.DialogIndex != ATTACK_DIALOG)
        {
            return;
        }
        GameObject next = MonsterManager.m_pIns.getNextMonster();
        if (next != null && next.GetComponentInChildren<MonsterControl>().RoleDistance() < TIP_DISTANCE)
        {
            m_pState = TUTORIAL_STATE.DOING;
            GameUIController.m_pIns.PauseGame(true);
            TutorialDialogManager.m_pIns.TutorialDialogLogic();
            AttackTip.SetActive(true);
        }
    }

    public void HideTips()
    {
        AttackTip.SetActive(false);
        EndTutorial();
    }
}
