/*
 * Owns two mail confirmation pops: one for receiving all awards and one for deleting read mail.
 * Both are registered with PopPackageLogic when the object wakes. The methods close each pop, and
 * confirming a delete hands the work to MailManager.
 */
using UnityEngine;

public class MailPopTip : MonoBehaviour
{
    [SerializeField]
    private GameObject receiveAllAwardPop;
    [SerializeField]
    private GameObject deleteAllReadPop;

    void Awake()
    {
        // PopPackageLogic.m_pIns must already exist when this object wakes.
        PopPackageLogic.m_pIns.RegistTip(receiveAllAwardPop);
        PopPackageLogic.m_pIns.RegistTip(deleteAllReadPop);
    }

    public void Invoke_CancleDeleteAllCheckedMail()
    {
        MailViewManager.m_pIns.RefreshShow();
        SoundController.m_pIns.PlaySoundByName("Button");
        deleteAllReadPop.SetActive(false);
    }

    public void Invoke_ConfirmDeleteAllCheckedMail()
    {
        // The same method is passed as both callbacks. Whichever callback MailManager invokes, the
        // mail view refreshes, a click sound plays and the delete pop closes.
        Singleton<MailManager>.Instance.DeleteAllCheckedMail(Invoke_CancleDeleteAllCheckedMail,
            Invoke_CancleDeleteAllCheckedMail);
    }

    public void Invoke_CloseAcceptAllSuccessPop()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        receiveAllAwardPop.SetActive(false);
    }

    public void SetReceiveTipShow(bool _state)
    {
        receiveAllAwardPop.SetActive(_state);
    }

    public void SetDeleteTipShow(bool _state)
    {
        deleteAllReadPop.SetActive(_state);
    }
}
