/*
 * Runs a spring effect on an opponent. StartBounce ends any bounce and speed band still running,
 * saves the speed unless the opponent is dashing, applies the spring's z speed and speed lock,
 * then makes the opponent jump. Update counts up to twice the rise time to the spring height.
 * stopBounce then restores the saved speed if one was saved, and unlocks the speed manager in
 * either case.
 */
using UnityEngine;

/// <summary>
/// 对手的弹簧（对应玩家的 BounceTrickLogic）：记下跑速，空中按弹簧的速度前进，跳跃时间到后恢复；
/// 冲刺中踩到弹簧只弹起、不改跑速
/// </summary>
public class NPCBounceTrickLogic : MonoBehaviour
{
    public PKControl CurCtrl;

    private bool inDashWhenStart = true;
    private float speedBack;
    private float bounceTimeLength = 0f;
    private float timer = 0f;

    public void RestoreSpeed()
    {
        if (CurCtrl.BInBounceState)
        {
            stopBounce();
        }
    }

    /// <summary>
    /// 先结束正在进行的弹跳和加速带，再记下跑速，免得记下的是加速后的速度
    /// </summary>
    public void StartBounce(BounceTrick _bounceTrick)
    {
        RestoreSpeed();
        CurCtrl.CurAccLogic.RestoreSpeed();
        if (CurCtrl.BeInDash)
        {
            inDashWhenStart = true;
        }
        else
        {
            inDashWhenStart = false;
            speedBack = CurCtrl.RunSpeed;
            CurCtrl.RunSpeed = _bounceTrick.ZSpeed;
            CurCtrl.CurSpeedManager.LockSpeed(_bounceTrick.SpeedFactor);
        }
        // 上升到弹簧高度再落回，时间加倍
        bounceTimeLength = CurCtrl.GetTimeLength(_bounceTrick.YHeight) * 2;
        CurCtrl.ActiveJump();
        timer = 0f;
        CurCtrl.BInBounceState = true;
    }

    private void stopBounce()
    {
        if (!inDashWhenStart)
        {
            CurCtrl.RunSpeed = speedBack;
        }
        inDashWhenStart = true;
        CurCtrl.CurSpeedManager.UnLockSpeed();
        CurCtrl.BInBounceState = false;
        // Update treats a zero length as "no bounce running", so clearing it stops the timer.
        bounceTimeLength = 0f;
    }

    public void Reset()
    {
        RestoreSpeed();
        bounceTimeLength = 0f;
        timer = 0f;
    }

    void Update()
    {
        // Uses the length rather than BInBounceState, so zeroing bounceTimeLength here or in Reset
        // is enough to stop the timer.
        if (GameUIController.m_pIns.m_PauseGame || bounceTimeLength <= 0f)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer > bounceTimeLength)
        {
            stopBounce();
        }
    }
}
