/*
 * Builds the high-score share panel from an integer bit mask and the player's result. The mask
 * decides which share buttons appear, and the visible ones are packed into a row. One role icon
 * and one title are picked from the arguments, unless QinZi mode is active, in which case an ad
 * object replaces the title and score. Each share button calls the matching PGNativeInterface
 * method and records the click through CollectInfoManager.
 */
using UnityEngine;
using System;

public class HighScoreShareTip : MonoBehaviour
{
    [SerializeField]
    private GameObject[] ShareBtnsArr;
    [SerializeField]
    private GameObject[] SharePanelRoleIconArr;
    [SerializeField]
    private GameObject[] TitleShareParObj;
    [SerializeField]
    private UILabel HighScoreLabel;
	[SerializeField]
	private GameObject QZADObj;

    /// <summary>
    /// Values start at 1, so bit 0 of the share code is never tested; WX is bit 1, PYQ bit 2, up to
    /// TXWB at bit 5.
    /// </summary>
    private enum SHARE_INDEX
    {
        WX = 1,
        PYQ,
        SINA,
        QZONE,
        TXWB
    }

    /// <summary>
    /// Tests a single bit of the mask; for example, a code of 6 (binary 110) opens WX and PYQ only.
    /// </summary>
    private bool isOpen(int _switch, SHARE_INDEX _index)
    {
        return ((_switch & (1 << (int)_index)) == 0) ? false : true;
    }

    private void ShareBtnsInit(int _shareCode)
    {
        // A longer array only produces a log entry here; the loop below still runs over every
        // button.
        if (ShareBtnsArr.Length > Enum.GetNames(typeof(SHARE_INDEX)).Length)
        {
            Debug.LogError("Share Type Error!!");
        }

        int tempCount = 0;
        // Button i is tested against enum value i+1, so the array order must be WX, PYQ, SINA,
        // QZONE, TXWB. Visible buttons are placed from x = -157 in steps of 102. For example, if
        // only PYQ and SINA are on, they land at -157 and -55.
        for (int i = 0; i < ShareBtnsArr.Length; ++i)
        {
            bool _canShow = isOpen(_shareCode, (SHARE_INDEX)(i + 1));
            ShareBtnsArr[i].SetActive(_canShow);
            if (_canShow == true)
            {
                ShareBtnsArr[i].transform.localPosition = new Vector3(-157 + tempCount * 102, -183, 0);
                ++tempCount;
            }
        }
    }

    public void ShareHighScorePanelShow(int _roleType, int _highScore, int _shareCode, bool _isQinZiMode
	                                    , bool _newHisRecord, bool _toDayBestScore)
    {
		QZADObj.SetActive (false);

        gameObject.SetActive(true);

        ShareBtnsInit(_shareCode);

        HighScoreLabel.gameObject.SetActive(false);

        // 毕竟数组下标是从0开始
        for (int i = 0; i < SharePanelRoleIconArr.Length; ++i)
        {
            SharePanelRoleIconArr[i].SetActive(false);
        }

        // _roleType is 1-based, so role 1 shows the first icon.
        SharePanelRoleIconArr[_roleType - 1].SetActive(true);

        //关闭所有标题,根据情况打开对应的颜色
        for (int i = 0; i < TitleShareParObj.Length; ++i)
        {
            TitleShareParObj[i].SetActive(false);
        }

		// In QinZi mode only the ad object shows and the score label stays hidden. Otherwise the
		// title shown is index 2 for a new record, index 1 for today's best, and index 0 for
		// anything else.
		if (QinZiLogic.m_pIns.IsInQinZiMode)
		{
			QZADObj.SetActive (true);
		}
		else
		{
			//切换标题和分享颜色
			if (_newHisRecord == true)
			{
				TitleShareParObj[2].SetActive (true);
			}
			else if (_toDayBestScore == true)
			{
				TitleShareParObj[1].SetActive (true);
			}
			else
			{
				TitleShareParObj[0].SetActive (true);
			}	

			HighScoreLabel.gameObject.SetActive (true);
			HighScoreLabel.SetText (_highScore);
		}
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_CloseSharePanel()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void _invoke_ShareWEIXIN()
    {
        PGNativeInterface.Instance.ShareWeixin();
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareWEIXIN_CIRCLE()
    {
        PGNativeInterface.Instance.ShareWeixinCIRCLE();
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareQZONE()
    {
        PGNativeInterface.Instance.ShareQQZone();
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareTENCENT_WEIBO()
    {
        PGNativeInterface.Instance.ShareTencentWB();
        CollectInfoManager.instance.ClickShareBtn();
    }

    public void _invoke_ShareSINA()
    {
        PGNativeInterface.Instance.ShareSina();
        CollectInfoManager.instance.ClickShareBtn();
    }
}
