using UnityEngine;

/// <summary>
/// 速度管理: the factor on the runner's run speed. It grows by m_spDelta per second while the run
/// goes on, up to MAX_SPEED; a trick strip or pad locks it to its own factor until it is unlocked.
/// </summary>
public class SpeedManager : MonoBehaviour
{
    public static SpeedManager m_pIns = null;

    /// <summary>
    /// A revive at a factor above REVIVE_TEST_SPEED takes REVIVE_REDUCE_SPEED off it.
    /// </summary>
    public const float REVIVE_TEST_SPEED = 1.2f;
    public const float REVIVE_REDUCE_SPEED = 0.2f;

    private const float INIT_SPEED = 1f;
    private const float MAX_SPEED = 2f;

    public float m_spDelta = 0.005f;
    public float speed = INIT_SPEED;

    private bool m_bEnable = true;
    private bool m_bPause = false;
    private bool m_bLock = false;
    private float m_SpeedBak;
    private Renderer[] m_Renderers;

    void Awake()
    {
        m_pIns = this;
    }

    void Update()
    {
        if (!m_bEnable || m_bPause || m_bLock)
        {
            return;
        }
        ChangeSpeed(m_spDelta * Time.deltaTime);
    }

    public void ChangeSpeed(float _delta)
    {
        speed = Mathf.Clamp(speed + _delta, INIT_SPEED, MAX_SPEED);
        RoleControl.m_pIns.SetAnimSpeedRation(speed);
    }

    /// <summary>
    /// Only the first lock saves the grown factor, so nested locks unlock back to it.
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

    public void Pause(bool _pause)
    {
        m_bPause = _pause;
    }

    /// <summary>
    /// Off while the runner is dead, so the factor does not grow before a revive.
    /// </summary>
    public void SetEnable(bool _enable)
    {
        m_bEnable = _enable;
    }

    public void Reset(bool _enable)
    {
        m_bLock = false;
        speed = INIT_SPEED;
        m_bEnable = _enable;
        RoleControl.m_pIns.SetAnimSpeedRation(speed);
    }

    /// <summary>
    /// The renderers of the current hero model.
    /// </summary>
    public void SetRenderer(Renderer[] _renderers)
    {
        m_Renderers = _renderers;
    }
}
