using UnityEngine;

/// <summary>
/// 死神控制: the chaser model of the boss stage (its RoleAnimEvent is in death mode). It runs in
/// lane CurRunWay, where the hero's attacks hit it, and follows the hero through turns.
/// </summary>
public class DeathControl : MonoBehaviour
{
    public static DeathControl m_pIns = null;

    public ROW_TYPE CurRunWay = ROW_TYPE.MIDDLE;

    /// <summary>
    /// Set when the hero turns on the ground, so the chaser turns with it.
    /// </summary>
    public bool m_HeroSyncDeathTurning = false;

    public Animation DeathAnim;

    void Awake()
    {
        m_pIns = this;
    }

    public void Reset()
    {
        CurRunWay = ROW_TYPE.MIDDLE;
        m_HeroSyncDeathTurning = false;
        PlayRunAnim();
    }

    public void PlayRunAnim()
    {
        DeathAnim["run"].wrapMode = WrapMode.Loop;
        DeathAnim.Play("run");
    }

    /// <summary>
    /// Any other animation of the chaser (an attack, a hurt) goes back to running when it ends.
    /// </summary>
    public void _event_Animation_End()
    {
        PlayRunAnim();
    }
}
