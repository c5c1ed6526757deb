/*
 * Popup that shows the limited-time gem and coin multipliers. It plays a scale tween on open, and
 * when the tween finishes it asks the PopPackageLogic singleton to refresh this object.
 */
using UnityEngine;

public class LimitActivityTip : MonoBehaviour
{
    [SerializeField]
    private UILabel gemRateTxt;
    [SerializeField]
    private UILabel coinRateTxt;
    [SerializeField]
    private TweenScale limitActivityTween;
    
    public void OpenLimitActivityTip(float _gemRate, float _coinRate)
    {
        limitActivityTween.ResetToBeginning();
        limitActivityTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("Button");
        //显示倍率文字
        gemRateTxt.SetText ("X" + _gemRate.ToString());
        coinRateTxt.SetText ("X" + _coinRate.ToString());

        gameObject.SetActive(true);
    }

    public void Invoke_CloseLimitActivityIntro()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// EventDelegate.Add runs once per object lifetime in Awake, so each open triggers one refresh
    /// callback. Because it uses the singleton, this works without an Init call.
    /// </summary>
    void Awake()
    {
        EventDelegate.Add(limitActivityTween.onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(this.gameObject);
        });
    }
}
