/*
 * Purchase-failed popup that replays its scale tween on every Show and hides with a button sound
 * when closed.
 */
using UnityEngine;

public class FailureBuyTip : MonoBehaviour {

    public TweenScale FailureBuyTween;

    public void Show()
    {
        gameObject.SetActive(true);
        FailureBuyTween.ResetToBeginning();
        FailureBuyTween.PlayForward();
    }

    public void Invoke_CloseFailureBuy()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
