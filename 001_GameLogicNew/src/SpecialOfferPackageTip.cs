/*
 * Special offer popup. ShowSpecialOfferPackage shows the offer, or goes straight to PayManager's
 * purchase when enableGameWin is false. GetSpecialOfferPackage switches the popup to its obtained
 * state, hides the offer button and saves the bought flag. Closing restores the offer state.
 */
using UnityEngine;

public class SpecialOfferPackageTip : MonoBehaviour {

    //特惠礼包弹窗
    public TweenScale SpecialOfferTween;
    public GameObject[] SpecialOfferPackageGet;

    public void ShowSpecialOfferPackage()
    {
        if (GameUIController.m_pIns.enableGameWin)
        {
            gameObject.SetActive(true);
            SpecialOfferTween.ResetToBeginning();
            SpecialOfferTween.PlayForward();
        }
        else{
            PayManager.m_pIns.Invoke_BuySpecialOfferPackage();
        }
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void GetSpecialOfferPackage()
    {
        gameObject.SetActive(true);
        // Elements 0 and 1 are the offer and obtained views, so the array needs at least two
        // entries. Closing swaps them back.
        SpecialOfferPackageGet[0].SetActive(false);
        SpecialOfferPackageGet[1].SetActive(true);
        SpecialOfferTween.ResetToBeginning();
        SpecialOfferTween.PlayForward();
        PopPackageLogic.m_pIns.SpecialOfferBtn.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        // The flag is set in memory and also saved under HaveBuySpecialOfferPackage.
        PopPackageLogic.m_pIns.haveBuySpecialOfferPackage = 1;
        LocalInfoLogic.m_pIns.SetInt("HaveBuySpecialOfferPackage",1);
    }

    public void Invoke_CloseSpecialOfferPackage()
    {
        SpecialOfferPackageGet[0].SetActive(true);
        SpecialOfferPackageGet[1].SetActive(false);
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuySpecialOfferPackage()
    {
        PayManager.m_pIns.Invoke_BuySpecialOfferPackage();
    }
}
