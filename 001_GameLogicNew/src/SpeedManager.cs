using UnityEngine;

/// <summary>
/// 速度管理: the factor on the runner's run speed. It grows by m_spDelta per second while the run
/// goes on, up to MAX_SPEED, unless a trick strip or pad has locked it.
/// </summary>
public class SpeedManager : SpeedManagerBase
{
    public static SpeedManager m_pIns = null;

    /// <summary>
    /// A revive at a factor above REVIVE_TEST_SPEED takes REVIVE_REDUCE_SPEED off it.
    /// </summary>
    public const float REVIVE_TEST_SPEED = 1.2f;
    public const float REVIVE_REDUCE_SPEED = 0.2f;

    public float m_spDelta = 0.005f;

    private bool m_bEnable = true;
    private bool m_bPause = false;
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
        Reset();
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
