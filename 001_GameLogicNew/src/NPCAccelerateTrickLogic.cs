/*
 * Runs a speed-band effect on an opponent. start first ends any band still in effect. Unless the
 * opponent is dashing, it then saves RunSpeed, sets the band's z speed and locks the speed manager
 * with the band's factor. Update counts time only while the game isn't paused. Once the band's
 * time has passed, RestoreSpeed puts the saved speed back and unlocks the speed manager.
 * PKControl.BInAccelerateState is the shared flag RestoreSpeed checks, so a second call does
 * nothing.
 */
using UnityEngine;

/// <summary>
/// 对手的加速带、减速带（对应玩家的 AccelerateTrickLogic）：记下跑速，按带子的速度跑完带子的距离后恢复；
/// 冲刺中踩到带子不改跑速
/// </summary>
public class NPCAccelerateTrickLogic : MonoBehaviour
{
    public PKControl CurCtrl;

    private bool inDashWhenStart = true;
    private float speedBack;
    private float timeLength = 0f;
    private float timer = 0f;

    public void StartAccelerate(AccelerateTrick _trick)
    {
        start(_trick.ZDistance, _trick.ZSpeed, _trick.SpeedFactor);
    }

    public void StartDecelerate(DecelerateTrick _trick)
    {
        start(_trick.ZDistance, _trick.ZSpeed, _trick.SpeedFactor);
    }

    private void start(float _distance, float _zSpeed, float _speedFactor)
    {
        RestoreSpeed();
        if (CurCtrl.BeInDash)
        {
            inDashWhenStart = true;
        }
        else
        {
            inDashWhenStart = false;
            speedBack = CurCtrl.RunSpeed;
            CurCtrl.RunSpeed = _zSpeed;
            CurCtrl.CurSpeedManager.LockSpeed(_speedFactor);
        }
        // The band's time is its distance over its z speed: 30 at 15 gives 2 seconds. It is
        // counted during a dash too, which only clears the flag when it ends.
        timeLength = _distance / _zSpeed;
        timer = 0f;
        CurCtrl.BInAccelerateState = true;
    }

    public void RestoreSpeed()
    {
        if (!CurCtrl.BInAccelerateState)
        {
            return;
        }
        if (!inDashWhenStart)
        {
            CurCtrl.RunSpeed = speedBack;
            CurCtrl.CurSpeedManager.UnLockSpeed();
        }
        // Set back to true so that a later restore cannot reapply an old speedBack.
        inDashWhenStart = true;
        CurCtrl.BInAccelerateState = false;
    }

    public void Reset()
    {
        RestoreSpeed();
        timeLength = 0f;
        timer = 0f;
    }

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame || !CurCtrl.BInAccelerateState)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer > timeLength)
        {
            RestoreSpeed();
        }
    }
}
