/*
 * Waiting popup shown during a purchase. Closing it cancels the pending in-app purchase when a
 * PGIAPManager exists, then hides the popup.
 */
using UnityEngine;

public class BuyingTip : MonoBehaviour {
    
    public void ShowBuyingPop()
    {
        gameObject.SetActive(true);
    }

    public void Invoke_HideBuyingPop()
    {
        if(PGIAPManager.sharedInstance != null)
        {
            PGIAPManager.sharedInstance.CancelBuy();
        }
        gameObject.SetActive(false);
    }
}
