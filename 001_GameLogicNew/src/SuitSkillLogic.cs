/*
 * Runs suit skills during a run: a revive that can be used once until Reset restores the count,
 * and a skill that turns a monster into a fruit worth 100 score. Both are reached through the
 * static instance set in Awake.
 */
using UnityEngine;


public class SuitSkillLogic : MonoBehaviour
{
    public static SuitSkillLogic m_pIns = null;

    private int reviveCounts = 1;

    void Awake()
    {
        m_pIns = this;
    }

    public bool UseSuitReviveSkill()
    {
        // Returns false once the single revive is spent, e.g. on a second call before Reset.
        if (reviveCounts > 0)
        {
            MainPanelLogic.m_pIns.PlayReviveAnim();
            CameraController.m_pIns.CharacterPanelRoleResetCamera();
            GameUIController.m_pIns.Revive(0.5f);
            reviveCounts--;
            return true;
        }
        return false;
    }

    public void UseSuitAnim2FruitSkill(Transform _monsterTrans)
    {
        RoleRunLogic.m_pIns.UpdateScore(100);
        MainPanelLogic.m_pIns.ScoreBuffAnim(100);
        // The fruit is generated from the monster's transform and raised one unit before the
        // monster object is destroyed.
        SceneBuilder.m_pIns.GenerateFruit(_monsterTrans).transform.localPosition += new Vector3(0f,1f,0f);
        GameObject.Destroy(_monsterTrans.gameObject);
    }

    public void Reset()
    {
        reviveCounts = 1;
    }
}
