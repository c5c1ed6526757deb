/*
 * Tells the player no answer chances remain. Show plays the tween without resetting it, and OK
 * hides the popup before passing control to QuestionPanelLogic.
 */
using UnityEngine;

public class NoAnswerChanceTip : MonoBehaviour
{
    [SerializeField]
    private TweenScale haveNoChanceTween;

    public void Invoke_HaveNoChanceOK()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_HaveNoChanceOK();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        haveNoChanceTween.PlayForward();
    }
}
