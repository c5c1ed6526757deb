/*
 * Popup for the all-hero package. Buying goes straight to PayManager, and closing the success
 * popup is handed to the PopPackageLogic given to Init.
 */
using UnityEngine;

public class AllHeroPackageTip : MonoBehaviour {

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_BuyAllHeroPackage()
    {
        PayManager.m_pIns.Invoke_BuyAllHeroPackage();
    }

    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        popPackageLogic.Invoke_CloseSuccessBuyAllHeroPop();
    }
}
