/*
 * Raises the inherited speed factor by m_spDelta each second once CameraFocus.GameStartTruly is
 * set, and clamps it to INIT_SPEED..MAX_SPEED. The factor holds still while paused or while
 * m_bLock is set.
 */
using UnityEngine;

/// <summary>
/// 对手的速度管理（对应玩家的 SpeedManager）：对手跑速上的系数，比赛开始后每秒增长 m_spDelta（取自对手配置），
/// 最高 MAX_SPEED；加速带、弹簧锁定时不增长
/// </summary>
public class NPCSpeedManager : SpeedManagerBase
{
    /// <summary>
    /// Static, so one value is shared by every opponent's speed manager.
    /// </summary>
    public static float m_spDelta = 0.005f;

    // 本速度管理所属的对手
    public PKControl ThisNPCControl;

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame || !CameraFocus.GameStartTruly || m_bLock)
        {
            return;
        }
        // At the default 0.005 per second, 10 s adds 0.05, until MAX_SPEED caps it.
        speed = Mathf.Clamp(speed + m_spDelta * Time.deltaTime, INIT_SPEED, MAX_SPEED);
    }
}
