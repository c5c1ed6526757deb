/*
 * Popup for the newcomer gift. Showing it plays a tween and a sound. Claiming grants 4250 gold,
 * refreshes the upgrade hint and switches to the claimed view. Closing advances the tutorial and
 * restores the unclaimed view for next time.
 */
using UnityEngine;

public class NewPlayerPackageTip : MonoBehaviour
{
    public GameObject[] NewPlayerPackageGet;
    public TweenScale NewPlayerTween;

    public void ShowNewPlayerPackage()
    {
        gameObject.SetActive(true);
        NewPlayerTween.ResetToBeginning();
        NewPlayerTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void Invoke_GetNewPlayerPackage()
	{
		//新手礼包，赠送4250金币
		GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(4250);

        //能否升级的气泡
        PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();

        // Element 0 is the unclaimed view and element 1 the claimed one; the tween replays so the
        // swap animates.
        NewPlayerPackageGet[0].SetActive(false);
        NewPlayerPackageGet[1].SetActive(true);

        NewPlayerTween.ResetToBeginning();
        NewPlayerTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    /// <summary>
    /// Closing triggers tutorial dialog 15 and a voice line. It then puts element 0 back so a later
    /// opening starts unclaimed.
    /// </summary>
    public void Invoke_CloseNewPlayerPackage()
	{
        TutorialDialogManager.m_pIns.TutorialDialogLogic(15);

		SoundPlayerController.m_pIns.PlaySoundByName("Wangshu_", "Teach_5");

        NewPlayerPackageGet[0].SetActive(true);
        NewPlayerPackageGet[1].SetActive(false);
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
