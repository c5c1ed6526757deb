/*
 * One column of the PK result, filled by a single Init call from values the caller has already
 * compared.
 */
using UnityEngine;

/// <summary>
/// PK结算对比界面的一栏（玩家或对手）：头像、比较的数值、胜负标记；
/// 数值相同改比距离时显示提示，由血量决定胜负时显示“倒下”
/// </summary>
public class ContrastItem : MonoBehaviour
{
    public UISprite HeadIcon;
    public UILabel DataTxt;
    public GameObject WinObj;
    public GameObject LoseObj;
    // 改为距离对比的提示
    public GameObject DistanceTipObj;
    // 被击倒的提示
    public GameObject DeadTipObj;

    /// <summary>
    /// _roleType: 英雄类型（对手传入NPC类型，取值相同）
    /// </summary>
    public void Init(bool _win, int _data, int _roleType, bool _compareDistance, bool _decidedByDeath)
    {
        // The head icon comes from the hero table, looked up by role type.
        HeadIcon.spriteName = HeroManager.Instance.GetHeroInfo(_roleType).NameIcon;
        DataTxt.SetText(_data);
        WinObj.SetActive(_win);
        LoseObj.SetActive(!_win);
        DistanceTipObj.SetActive(_compareDistance);
        // Only the losing column shows the knocked-down tip, even when death decided the result.
        DeadTipObj.SetActive(_decidedByDeath && !_win);
    }
}
