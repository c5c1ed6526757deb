using UnityEngine;

/// <summary>
/// Runs one speed strip at a time, speed-up or slow-down: saves the run speed, runs at the strip's
/// speed for the strip's distance, then restores it. In a dash the strip leaves the speed alone.
/// </summary>
public class AccelerateTrickLogic : MonoBehaviour
{
    public static AccelerateTrickLogic m_pIns = null;

    private bool bInState = false;
    private bool inDashWhenStart = true;
    private float speedBack;
    private float timeLength = 0f;
    private float timer = 0f;

    void Awake()
    {
        m_pIns = this;
    }

    public void StartAccelerate(AccelerateTrick _trick)
    {
        start(_trick.ZDistance, _trick.ZSpeed, _trick.SpeedFactor);
        if (!inDashWhenStart)
        {
            RoleControl.m_pIns.ShowAcceEff();
        }
    }

    public void StartDecelerate(DecelerateTrick _trick)
    {
        start(_trick.ZDistance, _trick.ZSpeed, _trick.SpeedFactor);
    }

    private void start(float _distance, float _zSpeed, float _speedFactor)
    {
        RestoreSpeed();
        if (RoleControl.m_pIns.m_bDash)
        {
            inDashWhenStart = true;
        }
        else
        {
            inDashWhenStart = false;
            speedBack = RoleControl.m_pIns.m_runSpeed;
            RoleControl.m_pIns.m_runSpeed = _zSpeed;
            SpeedManager.m_pIns.LockSpeed(_speedFactor);
        }
        // The strip's distance at the strip's speed: 25 units at 50 per second last half a second.
        timeLength = _distance / _zSpeed;
        timer = 0f;
        bInState = true;
        RoleControl.m_pIns.BInAccelerateState = true;
    }

    public void RestoreSpeed()
    {
        if (!bInState)
        {
            return;
        }
        if (!inDashWhenStart)
        {
            RoleControl.m_pIns.m_runSpeed = speedBack;
            SpeedManager.m_pIns.UnLockSpeed();
            // A dash keeps its own effect.
            RoleControl.m_pIns.HideAcceEff();
        }
        inDashWhenStart = true;
        bInState = false;
        RoleControl.m_pIns.BInAccelerateState = false;
    }

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame || !bInState)
            return;
        timer += Time.deltaTime;
        if (timer > timeLength)
        {
            RestoreSpeed();
        }
    }
}
