using UnityEngine;

/// <summary>
/// 触屏输入: turns the player's swipes, taps and keys into the runner's commands and then moves
/// the runner for the frame. A swipe left or right changes lane, up jumps, down drops from a
/// jump; a tap attacks, and a tap while the attack is still going on keeps it going.
/// </summary>
public class TouchScreenInput : MonoBehaviour
{
    public static TouchScreenInput m_pIns = null;

    public static int attNum = 0;               // 攻击次数 (调试)
    public static string LastAttackPositions = string.Empty;     // 最近一次攻击时人物与怪物的位置 (调试)

    /// <summary>
    /// Screen distance in pixels a touch has to move to count as a swipe rather than a tap.
    /// </summary>
    public float SwipeDistance = 50f;

    public bool m_bStart = false;

    /// <summary>
    /// Set by the first tap of an attack; the runner clears it when it runs again.
    /// </summary>
    public bool StartTimer = false;

    private ROLE_ACTION m_LastCommand = ROLE_ACTION.ACTION_NONE;
    private Vector2 m_TouchStartPos;
    private bool m_bSwiped = false;

    void Awake()
    {
        m_pIns = this;
    }

    public void Reset()
    {
        m_bStart = false;
        StartTimer = false;
        m_bSwiped = false;
        m_LastCommand = ROLE_ACTION.ACTION_NONE;
    }

    /// <summary>
    /// A command the runner could not take yet; it is given again next frame.
    /// </summary>
    public void SetLastCommand(ROLE_ACTION _action)
    {
        m_LastCommand = _action;
    }

    void Update()
    {
        // Nothing is read while the game is paused, so no swipe is kept for when it goes on; the tutorial's jump step
        // pauses it to wait for its swipe up.
        if (!m_bStart || (GameUIController.m_pIns.m_PauseGame && !(TutorialJump.JumpTutorialFlag && !RoleControl.JumpTutorialFinishFlag)))
        {
            return;
        }

        if (m_LastCommand != ROLE_ACTION.ACTION_NONE)
        {
            ROLE_ACTION action = m_LastCommand;
            m_LastCommand = ROLE_ACTION.ACTION_NONE;
            RoleControl.m_pIns.DispatchCommand(action);
        }

        if (Input.GetKeyDown(KeyCode.UpArrow)) { RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_JUMP); }
        if (Input.GetKeyDown(KeyCode.DownArrow)) { RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_DOWN); }
        if (Input.GetKeyDown(KeyCode.LeftArrow)) { RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_MOVE_LEFT); }
        if (Input.GetKeyDown(KeyCode.RightArrow)) { RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_MOVE_RIGHT); }
        if (Input.GetKeyDown(KeyCode.Space)) { attack(); }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                m_TouchStartPos = touch.position;
                m_bSwiped = false;
            }
            else if (touch.phase == TouchPhase.Moved && !m_bSwiped)
            {
                m_bSwiped = swipe(touch.position - m_TouchStartPos);
            }
            else if (touch.phase == TouchPhase.Ended && !m_bSwiped && !swipe(touch.position - m_TouchStartPos))
            {
                attack();
            }
        }

        RoleControl.m_pIns.CallUpdate();
    }

    private bool swipe(Vector2 _delta)
    {
        if (_delta.magnitude < SwipeDistance)
        {
            return false;
        }
        if (Mathf.Abs(_delta.x) > Mathf.Abs(_delta.y))
        {
            RoleControl.m_pIns.DispatchCommand(_delta.x < 0 ? ROLE_ACTION.ACTION_MOVE_LEFT : ROLE_ACTION.ACTION_MOVE_RIGHT);
        }
        else
        {
            RoleControl.m_pIns.DispatchCommand(_delta.y > 0 ? ROLE_ACTION.ACTION_JUMP : ROLE_ACTION.ACTION_DOWN);
        }
        return true;
    }

    private void attack()
    {
        if (StartTimer)
        {
            RoleControl.m_pIns.IsContinueAttack = true;
            RoleControl.m_pIns.NeedAttack = true;
        }
        else
        {
            StartTimer = true;
        }
        RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
        // The nearest monster ahead on the road, if it is close enough, is hit.
        MonsterManager.m_pIns.AttackMonster();
    }
}
