/*
 * Moves the player and opponent icons along the top progress bar by how far each has run from the
 * player's start z, and greys an icon when its racer is dead. PKInit must run before any Update
 * call, because those calls write into RoleInfo and NPCInfo. The first icon to reach
 * PKRunningLogic.EndPointDis settles the match once; beEnd blocks any later arrival.
 */
using UnityEngine;

/// <summary>
/// 主界面上方的PK进度条：玩家和对手的头像按跑过的距离从起点移向终点，倒下时头像变灰；
/// 任何一方先跑到终点（PKRunningLogic.EndPointDis）时结束比赛
/// </summary>
public class PKProgressbar : MonoBehaviour
{
    public static PKProgressbar m_pIns = null;

    // 头像在进度条起点、终点的本地x坐标
    public float BarStartX = -200f;
    public float BarEndX = 200f;

    public UISprite RoleIcon;
    public UISprite NPCIcon;

    // 玩家变成巨人时不显示对手头顶的血条
    public bool CouldShowPKHP = true;

    private float startZ;
    private bool beEnd;

    void Awake()
    {
        m_pIns = this;
    }

    public PKRoleInfo RoleInfo { get; private set; }

    public PKNPCInfo NPCInfo { get; private set; }

    /// <summary>
    /// 玩家领先对手的距离，负数表示对手在前
    /// </summary>
    public float DeltaDis
    {
        get
        {
            // For example, player z 120 and opponent z 100 give 20.
            return RoleInfo.CurPos.z - NPCInfo.CurPos.z;
        }
    }

    public void PKInit(PKNPCInfo _npcInfo, PKRoleInfo _roleInfo)
    {
        NPCInfo = _npcInfo;
        RoleInfo = _roleInfo;
        // startZ must be set before the UpdateRolePos and UpdateNPCPos calls below, because
        // updateIconPos divides by the distance from it to the end point.
        startZ = _roleInfo.CurPos.z;
        // beEnd is cleared here so the new race can end once again.
        beEnd = false;
        CouldShowPKHP = true;
        RoleIcon.spriteName = HeroManager.Instance.GetHeroInfo(_roleInfo.RoleType).NameIcon;
        NPCIcon.spriteName = HeroManager.Instance.GetHeroInfo(_npcInfo.RoleType).NameIcon;
        NPCIcon.gameObject.SetActive(true);
        UpdateRolePos(_roleInfo.CurPos);
        UpdateNPCPos(_npcInfo.CurPos);
        UpdateRoleState(_roleInfo.CurStatus);
        UpdateNPCState(_npcInfo.CurStatus);
    }

    /// <summary>
    /// 非PK的跑酷没有对手
    /// </summary>
    public void NonePKInit()
    {
        RoleInfo = null;
        NPCInfo = null;
        // ResetProgress touches only the icons, so it works with both infos null.
        ResetProgress();
    }

    /// <summary>
    /// 头像回到起点，隐藏对手
    /// </summary>
    public void ResetProgress()
    {
        setIconPos(RoleIcon, 0f);
        setIconPos(NPCIcon, 0f);
        RoleIcon.color = Color.white;
        NPCIcon.color = Color.white;
        NPCIcon.gameObject.SetActive(false);
    }

    public void UpdateRolePos(Vector3 _pos)
    {
        RoleInfo.CurPos = _pos;
        updateIconPos(RoleIcon, _pos, PKEND_TYPE.PlayerReachEnd);
    }

    public void UpdateNPCPos(Vector3 _pos)
    {
        NPCInfo.CurPos = _pos;
        updateIconPos(NPCIcon, _pos, PKEND_TYPE.NPCReachEnd);
    }

    public void UpdateRoleState(PKStatus _status)
    {
        RoleInfo.CurStatus = _status;
        showStatus(RoleIcon, _status);
    }

    public void UpdateNPCState(PKStatus _status)
    {
        NPCInfo.CurStatus = _status;
        showStatus(NPCIcon, _status);
    }

    private void updateIconPos(UISprite _icon, Vector3 _pos, PKEND_TYPE _reachEndType)
    {
        float _endZ = PKRunningLogic.m_pIns.EndPointDis;
        // Progress is the share of the way from startZ to the end point, clamped to 0..1. With
        // startZ 0 and end 3000, z 1500 gives 0.5, which Lerps to local x 0 on the default
        // -200..200 bar.
        setIconPos(_icon, Mathf.Clamp01((_pos.z - startZ) / (_endZ - startZ)));
        // 先到终点的一方结束比赛，之后的到达不再算
        if (!beEnd && _pos.z >= _endZ)
        {
            beEnd = true;
            // Settlement always passes PKLogic's NPC type; _reachEndType tells the death screen
            // which side arrived.
            PKLogic.m_pIns.Accounts(PKLogic.m_pIns.NPCType);
            GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BURN, _reachEndType);
        }
    }

    private void setIconPos(UISprite _icon, float _progress)
    {
        _icon.transform.localPosition = _icon.transform.localPosition.SetX(Mathf.Lerp(BarStartX, BarEndX, _progress));
    }

    private void showStatus(UISprite _icon, PKStatus _status)
    {
        // Both Dead and RealDead turn the icon gray; every other status restores white.
        _icon.color = (_status == PKStatus.Dead || _status == PKStatus.RealDead) ? Color.gray : Color.white;
    }
}
