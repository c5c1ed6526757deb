/*
 * Runs one bounce at a time on the role. StartBounce swaps the role's run speed for the bounce
 * speed, locks SpeedManager, triggers a jump and sets a duration of twice the time to reach the
 * given height. Update advances a timer while the game is unpaused and calls StopBounce once that
 * duration has passed, which puts the saved speed back. If the role is dashing when a bounce
 * starts, its speed is left alone, and InDashWhenStart keeps the restore from running. The static
 * m_pIns is assigned in Awake, so Awake must run before other code uses it.
 */
using UnityEngine;

public class BounceTrickLogic : MonoBehaviour {
    public bool BInBounceState = false; 
    private float BounceTimeLength = 0;
    private float timer = 0;
    /// <summary>
    /// True means no speed was saved: StopBounce writes SpeedBack back only when this is false. It
    /// starts true, so a stop before any bounce leaves the run speed untouched.
    /// </summary>
    public bool InDashWhenStart = true;
    public static BounceTrickLogic m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

    public float SpeedBack { get; private set; }

    public void RestoreSpeed()
    {
        if (BInBounceState)
        {
            StopBounce();
        }
    }

    public void StartBounce(float _zSpeed, float _yHeight, float _speedFactor)
    {
        //先恢复速度
        if (BInBounceState && !InDashWhenStart)
        {
            // A bounce started during another one first puts back the speed saved by the earlier
            // bounce. Without this, SpeedBack below would capture the earlier bounce speed instead
            // of the normal run speed.
            RoleControl.m_pIns.m_runSpeed = SpeedBack;
            SpeedManager.m_pIns.UnLockSpeed();
            RoleControl.m_pIns.m_characterState = CharacterState.Running;
        }
        AccelerateTrickLogic.m_pIns.RestoreSpeed();
        ///如果当前处于加速状态 则不能获得加速
        if (RoleControl.m_pIns.m_bDash)
        {
            InDashWhenStart = true;
        }else{
            InDashWhenStart = false;
            // For example, with a run speed of 12 and a Z speed of 40, the role runs at 40 during
            // the bounce and StopBounce returns it to 12.
            SpeedBack = RoleControl.m_pIns.m_runSpeed;
            RoleControl.m_pIns.m_runSpeed = _zSpeed;
            SpeedManager.m_pIns.LockSpeed(_speedFactor);
        }

        // The time to rise to _yHeight, doubled to also cover the fall back down.
        BounceTimeLength = RoleControl.m_pIns.GetTimeLength(_yHeight) * 2;
        RoleControl.m_pIns.ActiveJump();
        timer = 0;

        BInBounceState = true;
        RoleControl.m_pIns.ChangeRoleGravity(30f);
        RoleControl.m_pIns.BInBounceState = true;
    }

    public void StartBounce(BounceTrick _bounceTrick)
    {
        this.StartBounce(_bounceTrick.ZSpeed, _bounceTrick.YHeight, _bounceTrick.SpeedFactor);
        // This overload is used with a trick object and plays the pickup sound after the bounce
        // has started.
        SoundController.m_pIns.PlaySoundByName("Eatfruit");
    }

    public void StopBounce()
    {
        if(!InDashWhenStart){
            RoleControl.m_pIns.m_runSpeed = SpeedBack;
        }
        // The flag is reset to true so that a later StopBounce (from RestoreSpeed, Reset or the
        // timer) cannot write an old SpeedBack over the current speed.
        InDashWhenStart = true;
        SpeedManager.m_pIns.UnLockSpeed();
        RoleControl.m_pIns.m_characterState = CharacterState.Running;
        BInBounceState = false;
        RoleControl.m_pIns.BInBounceState = false;
        BounceTimeLength = 0;
    }

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
            return;
        checkEndThisBounce();
    }

    private void checkEndThisBounce()
    {
        if (this.BounceTimeLength > 0)
        {
            // The stop happens on the first frame where the accumulated time exceeds the length,
            // so a bounce can last up to one frame longer than computed.
            if (this.timer > BounceTimeLength)
            {
                StopBounce();
                timer = 0;
                BounceTimeLength = 0;
            }
            else
            {
                timer = timer + Time.deltaTime;
            }
        }
    }

    public void Reset()
    {
        // The flag is forced to true before StopBounce so that Reset clears the state without
        // changing the current run speed.
        InDashWhenStart = true;
        StopBounce();
        BInBounceState = false;
        SpeedBack = 0;
        BounceTimeLength = 0;
        timer = 0;
    }
}
