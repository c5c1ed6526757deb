/*
 * Asks whether to buy more answer chances in the question panel. Both buttons hide the popup and
 * forward the choice to the QuestionPanelLogic singleton.
 */
using UnityEngine;

public class MoreAnswerChanceTip : MonoBehaviour
{
    [SerializeField]
    private GameObject iapInfoObj;
    [SerializeField]
    private GameObject quesBtnParObj;
    [SerializeField]
    private TweenScale moreAnswerChanceTween;

    public void Invoke_MoreAnswerChancNo()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChancNo();
    }

    public void Invoke_MoreAnswerChanceYes()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
    }

    /// <summary>
    /// The button row is reset to zero first so a previous low-gem layout does not persist. When
    /// _gem is 0 or less, the IAP info appears and the buttons move down 78 units to make room. The
    /// tween is played forward without resetting.
    /// </summary>
    public void Show(int _gem)
    {
        originalPos();

        iapInfoObj.SetActive(false);
        gameObject.SetActive(true);
        if (_gem <= 0)
        {
            iapInfoObj.SetActive(true);

            iapPos();
        }
        moreAnswerChanceTween.PlayForward();
    }

    void iapPos()
    {
        quesBtnParObj.transform.localPosition = new Vector3(0, -78, 0);
    }

    void originalPos()
    {
        quesBtnParObj.transform.localPosition = Vector3.zero;
    }
}
