/*
 * Fills one head slot of the tournament tree. A player slot never greys, and an opponent slot
 * never lights the lamp.
 */
using UnityEngine;

/// <summary>
/// PK赛程树上的一个头像位（某一轮的玩家或对手）：未知时显示问号，当前轮高亮，
/// 玩家赢过的轮次点亮路灯，被击败的对手头像变灰
/// </summary>
public class PKTreeRoleInfo : MonoBehaviour
{
    public UISprite HeadIcon;
    // 问号
    public GameObject UnknownObj;
    // 路灯（赢过这一轮时点亮）
    public GameObject LightObj;
    // 当前轮次的高亮框
    public GameObject CurTurnObj;

    /// <summary>
    /// 玩家位：_roleType 为0表示还不知道用哪个角色；_passed 表示已赢下这一轮
    /// </summary>
    public void SetIcon(int _roleType, int _turn, bool _isCurTurn, bool _passed)
    {
        // A role type of 0 keeps the question mark.
        setHead(_roleType != 0, _roleType, false);
        LightObj.SetActive(_passed);
        CurTurnObj.SetActive(_isCurTurn);
    }

    /// <summary>
    /// 对手位：_show 为false时显示问号；_beaten 表示已被玩家击败
    /// </summary>
    public void SetIcon(PKNPCType _npcType, int _turn, bool _beaten, bool _show, bool _isCurTurn)
    {
        setHead(_show, (int)_npcType, _beaten);
        // Opponent slots always switch the lamp off, because only player slots mark won turns.
        LightObj.SetActive(false);
        CurTurnObj.SetActive(_isCurTurn);
    }

    private void setHead(bool _show, int _roleType, bool _gray)
    {
        // The head and the question mark are always toggled opposite, so exactly one of them
        // shows.
        HeadIcon.gameObject.SetActive(_show);
        UnknownObj.SetActive(!_show);
        // The sprite and color are set only when the head shows; a hidden head keeps its last
        // values.
        if (_show)
        {
            HeadIcon.spriteName = HeroManager.Instance.GetHeroInfo(_roleType).NameIcon;
            HeadIcon.color = _gray ? Color.gray : Color.white;
        }
    }
}
