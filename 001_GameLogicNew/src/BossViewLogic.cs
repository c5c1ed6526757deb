/*
 * Thin view wrappers called by the boss logic. Each update also makes its element visible, so an
 * element shows on its first update and hides only through an explicit Hide call. The rates are
 * passed to the bars as given, such as distance/BossAppearDistance or hp/max HP.
 */
using UnityEngine;

/// <summary>
/// Boss 战的界面：离 Boss 出现还有多远的图标、Boss 的血条、Boss 逃跑的提示动画
/// </summary>
public class BossViewLogic : MonoBehaviour
{
    public static BossViewLogic m_pIns = null;

    public GameObject BossIconObj;

    public UIProgressBar DistanceBar;

    public GameObject HPObj;

    public UIProgressBar HPBar;

    public GameObject RunAwayTipAnimObj;

    void Awake()
    {
        m_pIns = this;
    }

    public void UpdateDistance(float _rate)
    {
        BossIconObj.SetActive(true);
        DistanceBar.SetValue(_rate);
    }

    public void HideAllBossIcon()
    {
        BossIconObj.SetActive(false);
    }

    public void UpdateHP(float _rate)
    {
        HPObj.SetActive(true);
        HPBar.SetValue(_rate);
    }

    public void HideHP()
    {
        HPObj.SetActive(false);
    }
}
