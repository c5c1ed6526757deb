/*
 * Shows the post-tutorial popup with a scale tween that restarts from the beginning each time it
 * is shown. When the tween finishes, PopPackageLogic refreshes the UI for the tween's object.
 */
using UnityEngine;

public class AfterTutorialTip : MonoBehaviour {

    public TweenScale AfterTutorTween;
	// Use this for initialization
	void Awake ()
    {
        EventDelegate.Set(AfterTutorTween.onFinished, () => PopPackageLogic.m_pIns.CallBack_RefreshUI(AfterTutorTween.gameObject));
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
        if (_state)
        {
            AfterTutorTween.ResetToBeginning();
            AfterTutorTween.PlayForward();
        }
    }
    public void Invoke_HideAfterTutorPop()
    {
        Show(false);
    }
}
