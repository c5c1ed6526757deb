using UnityEngine;

/// <summary>
/// 无敌状态: a spell of invincibility of a fixed length. OnStateChange hears true when it starts
/// and false when it ends; activating it again while it lasts starts the length over.
/// </summary>
public class InvincibleState
{
    public System.Action<bool> OnStateChange;

    private readonly float m_Length;
    private float m_Timer = 0f;
    private bool m_bActive = false;

    public InvincibleState(float _length)
    {
        m_Length = _length;
    }

    /// <summary>
    /// A new run: no spell, and nobody is told.
    /// </summary>
    public void Init()
    {
        m_Timer = 0f;
        m_bActive = false;
    }

    public void ActiveState()
    {
        m_Timer = 0f;
        if (!m_bActive)
        {
            m_bActive = true;
            OnStateChange(true);
        }
    }

    public void CallUpdate()
    {
        if (!m_bActive)
        {
            return;
        }
        m_Timer += Time.deltaTime;
        if (m_Timer >= m_Length)
        {
            Reset();
        }
    }

    /// <summary>
    /// Ends a running spell at once.
    /// </summary>
    public void Reset()
    {
        m_Timer = 0f;
        if (m_bActive)
        {
            m_bActive = false;
            OnStateChange(false);
        }
    }
}
