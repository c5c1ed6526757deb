/*
 * First-purchase double-gem offer popup. Buying hides it and then starts the candy purchase
 * through PayManager; closing hides it with a button sound.
 */
using UnityEngine;

public class FirstBuyGemDoubleTip : MonoBehaviour {

    public void Invoke_CloseFisrtBuyGemPanel()
    {
        this.gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");


    }


    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void Invoke_BuyCandy4()
    {
        this.gameObject.SetActive(false);
        PayManager.m_pIns.Invoke_BuyCandy4();
    }
}
