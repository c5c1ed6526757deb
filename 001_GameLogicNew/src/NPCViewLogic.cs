/*
 * Shows the opponent's HP bar above its head. ShowHP sets the fill and arms the bar, and HideHP
 * disarms and hides it. UpdateNPCHP, called with the current distance and head position, decides
 * whether the bar shows and moves it.
 */
using UnityEngine;

/// <summary>
/// 对手头顶的血条：跟随对手头顶挂点，对手在镜头前方一定距离内才显示，玩家变巨人时隐藏
/// </summary>
public class NPCViewLogic : MonoBehaviour
{
    public static NPCViewLogic m_pIns = null;

    public GameObject HPRoot;
    public UIProgressBar HPBar;
    // 对手在镜头前方超过这个距离时不显示血条
    public float ShowDistance = 40f;

    private bool beShow = false;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// _rate: 当前血量占初始血量的比例
    /// </summary>
    public void ShowHP(float _rate)
    {
        beShow = true;
        HPBar.value = _rate;
    }

    public void HideHP()
    {
        beShow = false;
        HPRoot.SetActive(false);
    }

    /// <summary>
    /// _deltaZ: 对手在主摄像机前方的距离；_worldPos: 对手头顶挂点的世界坐标
    /// </summary>
    public void UpdateNPCHP(float _deltaZ, Vector3 _worldPos)
    {
        // The bar shows only when it is armed, PKProgressbar allows it, and the opponent is ahead
        // by more than 0 and less than ShowDistance; with the default, 39.9 shows and 40 hides.
        bool visible = beShow && PKProgressbar.m_pIns.CouldShowPKHP && _deltaZ > 0f && _deltaZ < ShowDistance;
        HPRoot.SetActive(visible);
        if (visible)
        {
            HPTipManager.FollowWorldPos(HPRoot.transform, _worldPos);
        }
    }
}
