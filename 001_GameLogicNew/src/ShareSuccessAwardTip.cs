/*
 * Share reward popup whose visibility Show sets, and whose exit button hides it and plays the
 * button sound.
 */
using UnityEngine;

public class ShareSuccessAwardTip : MonoBehaviour {

    /// <summary>
    /// 弹窗显示
    /// </summary>
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_Exit()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
