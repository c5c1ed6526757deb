/*
 * Request failure popup that replays its scale tween from the start on each show and hides itself
 * with a button sound when closed.
 */
using UnityEngine;

public class RequestFailTip : MonoBehaviour {

    [SerializeField]
    TweenScale requestFailTween;

    public void ShowRequestFailTip()
    {
        gameObject.SetActive(true);
        requestFailTween.ResetToBeginning();
        requestFailTween.PlayForward();
    }

    public void Invoke_CloseRequestFailTip()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
