using UnityEngine;

/// <summary>
/// A runner's speed factor (the player's SpeedManager, an opponent's NPCSpeedManager), from
/// INIT_SPEED up to MAX_SPEED. A trick strip or pad locks it to its own factor until it is
/// unlocked; only the first lock saves the grown factor, so nested locks unlock back to it.
/// </summary>
public class SpeedManagerBase : MonoBehaviour
{
    protected const float INIT_SPEED = 1f;
    protected const float MAX_SPEED = 2f;

    public float speed = INIT_SPEED;

    protected bool m_bLock = false;
    private float m_SpeedBak;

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
