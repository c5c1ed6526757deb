using UnityEngine;

/// <summary>
/// 对手的速度管理（对应玩家的 SpeedManager）：对手跑速上的系数，比赛开始后每秒增长 m_spDelta（取自对手配置），
/// 最高 MAX_SPEED；加速带、弹簧锁定到它们自己的系数，解锁后恢复
/// </summary>
public class NPCSpeedManager : MonoBehaviour
{
    private const float INIT_SPEED = 1f;
    private const float MAX_SPEED = 2f;

    public static float m_spDelta = 0.005f;
    public float speed = INIT_SPEED;

    // 本速度管理所属的对手
    public PKControl ThisNPCControl;

    private bool m_bLock = false;
    private float m_SpeedBak;

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame || !CameraFocus.GameStartTruly || m_bLock)
        {
            return;
        }
        speed = Mathf.Clamp(speed + m_spDelta * Time.deltaTime, INIT_SPEED, MAX_SPEED);
    }

    /// <summary>
    /// 只有第一次锁定记下增长后的系数，嵌套锁定解锁后回到它
    /// </summary>
    public void LockSpeed(float _factor)
    {
        if (!m_bLock)
        {
            m_SpeedBak = speed;
            m_bLock = true;
        }
        speed = _factor;
    }

    public void UnLockSpeed()
    {
        if (m_bLock)
        {
            speed = m_SpeedBak;
            m_bLock = false;
        }
    }

    public void Reset()
    {
        m_bLock = false;
        speed = INIT_SPEED;
    }
}
