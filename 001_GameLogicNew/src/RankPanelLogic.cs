/*
 * Rank screen shown after a run or from the character panel. It builds one row per rank config
 * entry plus one for the player. When the best rank is above the last shown rank, it animates the
 * climb, reorders the rows and pays the overtaken entries' rewards after a delay. It also shows
 * the best role's model and borrows the finish panel's next and return buttons. Invoke_Return and
 * Invoke_RestartBtn restore the model and the previewed role type. Ranks from RankLogic are
 * 1-based; list indices are rank minus one.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using GameLogicNew.RoleLogicNew;

public class RankPanelLogic : MonoBehaviour
{
    [SerializeField]
    private UISprite BG;

    private UISprite _nextButtonTxt;
    private GameObject _returnBtn;

    public RankItemInfo RankItem;
    public GameObject ItemRoot;
    private List<RankItemInfo> _itemList;

    public UISprite ScorePic;
    public UILabel ScoreTxt;

    public GameObject StartAgainBtn;

    public int canShowRankPanel = 0;
    public bool m_bIsShowRankPanel = false;


    public GameObject AnimRoot1;
    public GameObject AnimRoot2;
    public Animation RankAnim;

    public GameObject BoostAnimObj;

    /// <summary>
    /// When no instance has woken yet, this asks UILogic to register the panel under "RankPanel",
    /// then returns _pIns, which only Awake assigns.
    /// </summary>
    public static RankPanelLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.RANK_PANEL, "RankPanel");
            }

            return _pIns;
        }
        private set { _pIns = value; }
    }
    private static RankPanelLogic _pIns = null;

    void Awake()
    {
        m_pIns = this;
        this.gameObject.SetActive(false);
        EventDelegate.Add(GetComponent<TweenPosition>().onFinished, () => PopPackageLogic.m_pIns.CallBack_RefreshUI(ItemRoot));
        // Stretches the background to the screen's aspect at a reference height of 800: on a
        // 1920×1080 screen, 800/1080×1920 ≈ 1422.
        BG.width = Mathf.RoundToInt(800f/Screen.height*Screen.width);
    }

    /// <summary>
    /// Lazily borrowed from FinishPanelLogic, so this panel edits the finish panel's own next and
    /// return buttons.
    /// </summary>
    private UISprite nextButtonTxt
    {
        get
        {
            if (_nextButtonTxt == null)
            {
                _nextButtonTxt=FinishPanelLogic.m_pIns.NextButtonTxt;
            }
            return _nextButtonTxt;
        }
    } 

    private GameObject returnBtn
    {
        get
        {
            if (_returnBtn == null)
            {
                _returnBtn = FinishPanelLogic.m_pIns.ReturnBtn;
            }
            return _returnBtn;
        }
    }

    /// <summary>
    /// Rows are built on first access, so LastRank must already be set by then.
    /// </summary>
    private List<RankItemInfo> itemList
    {
        get
        {
            if (_itemList == null)
            {
                initItemList();
            }
            return _itemList;
        }
        set { _itemList = value; }
    }

    void Start ()
    {
        // Per-user flag keyed by the user id; only a stored value of 1 enables it, and the default
        // is 0.
        canShowRankPanel = LocalInfoLogic.m_pIns.GetInt("canShowRankPanel"+QBLogic.QB_UserID,0);

        m_bIsShowRankPanel = canShowRankPanel==1?true :false;
    }

    //ceate grid
    void initItemList()
    {
        _itemList = new List<RankItemInfo>();

        int flag = 0;
        // There are Count+1 rows: one per config entry plus the player. LastRank must be between 1
        // and Count+1, or the last row reads past the config list.
        for (int i = 0; i < RankInfo.RankConfigLst.Count + 1; i++)
        {
            RankItemInfo itemInfo = null;
            {
                itemInfo = Instantiate(RankItem, Vector3.zero, Quaternion.identity);
            }

            // LastRank is 1-based: the row the updates and the climb move. Once the player's row is
            // placed, flag becomes 1 so later rows read the previous config entry. With LastRank 3,
            // rows 0 and 1 use config 0 and 1, row 2 is the player, and row 3 uses config 2.
            if ((RankLogic.m_pIns.LastRank - 1) == i)
            {
                itemInfo.InitItemDec("Icon_Num" + (i + 1) , "Head_Son", "你", GameRunningData.m_pIns.SingleStatisticsInfo.Score , true);
                flag = 1;
                
            }else
            {
                itemInfo.InitItemDec("Icon_Num" + (i + 1), RankInfo.RankConfigLst[i - flag].IconName, RankInfo.RankConfigLst[i - flag].Name, RankInfo.RankConfigLst[i - flag].Score);
            }
            itemInfo.ResizeRankIcon(i);

            itemInfo.transform.parent = ItemRoot.transform;
            // Rows are stacked 60 units apart starting at y=40: row 0 at 40, row 1 at -20, row 2
            // at -80.
            itemInfo.transform.localPosition = new Vector3(0, 40 - 60*i, 0);

            itemInfo.transform.localScale = Vector3.one;

            _itemList.Add(itemInfo);
        }
    }

    /// <summary>
    /// Used while a climb is pending: the next button reads as continue and return is hidden.
    /// EnterRankReset undoes both.
    /// </summary>
    public void RankRiseChange()
    {
        nextButtonTxt.spriteName = "Text_GoOn";
        nextButtonTxt.width = 108;

        returnBtn.SetActive(false);
    }

    public void EnterRankReset()
    {
        RankLogic.m_pIns.ForceSeeRank = false;
        nextButtonTxt.spriteName = "Text_Restart";
        nextButtonTxt.width = 184;

        returnBtn.SetActive(true);
    }

    /// <summary>
    /// Writes the score into the row at LastRank, which is the player's row as long as the list and
    /// LastRank have been moved together.
    /// </summary>
    public void UpdatePlayerScore()
    {
        itemList[RankLogic.m_pIns.LastRank - 1].SetScore(GameRunningData.m_pIns.SingleStatisticsInfo.Score);
    }

    public void EnterRankPanel(bool _charaEnter)
    {
        if (RankLogic.m_pIns.ForceSeeRank)
        {
            EnterRankReset();
        }

        // Entry from the character panel shows the best-score header with no restart button. Entry
        // after a run shows that run's result and offers a restart.
        if (_charaEnter)
        {
            ScorePic.spriteName = "Text_The highest";
            ScorePic.width = 212;
            ScorePic.height = 102;
            ScoreTxt.SetText(GameRunningData.m_pIns.SingleStatisticsInfo.Score);
            StartAgainBtn.SetActive(false);
        }
        else
        {
            ScorePic.spriteName = "Text_Results";
            ScorePic.width = 200;
            ScorePic.height = 50;
            ScoreTxt.SetText(RoleRunLogic.m_pIns.CurStatisticsInfo.Score);
            StartAgainBtn.SetActive(true);
        }

        showMode();

        string iconName = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole, ""); ;

        itemList[RankLogic.m_pIns.LastRank - 1].UpdateIcon(iconName);

        // Order matters here. changeRankAnim and awardShow read the old LastRank and find rows by
        // their old positions, so they run before the swap and before LastRank is overwritten.
        if (RankLogic.m_pIns.LastRank != RankLogic.m_pIns.BestRank)
        {
            changeRankAnim();

            awardShow();

            RankItemInfo shiftInfo = new RankItemInfo();
            // Moves the player's row up by adjacent swaps. With LastRank 5 and BestRank 2, it
            // swaps (4,3), (3,2) and (2,1), leaving the player at index 1 and shifting the old
            // rows 1–3 down one.
            for (int i = (RankLogic.m_pIns.LastRank - 1); i > (RankLogic.m_pIns.BestRank - 1); i--)
            {
                shiftInfo = itemList[i];
                itemList[i] = itemList[i - 1];
                itemList[i - 1] = shiftInfo;

            }

            RankLogic.m_pIns.AcceptRankRiseAward();
            // After this, the two ranks match, so re-entering the panel will not replay the climb;
            // the reward at 3s pays from the rank kept here.
            riseFromRank = RankLogic.m_pIns.LastRank;
            RankLogic.m_pIns.LastRank = RankLogic.m_pIns.BestRank;

            // These 1-second steps run after LastRank equals BestRank, so they see the new
            // position.
            Invoke("rankAnim2", 1.0f);
            Invoke("updateRankIcon", 1.0f);
            Invoke("showRankRiseAward", 3.0f);
        }

    }

    /// <summary>
    /// Moves the player's row under AnimRoot2 and each row it overtakes under AnimRoot1. It then
    /// plays the clip named after the step count: 5 to 2 moves three rows and plays "RankAnim3".
    /// </summary>
    void changeRankAnim()
    {
        int flag = 0;

        itemList[RankLogic.m_pIns.LastRank - 1].transform.parent = AnimRoot2.transform;

        for (int i = (RankLogic.m_pIns.LastRank - 1); i > (RankLogic.m_pIns.BestRank - 1); i--)
        {
            itemList[i - 1].transform.parent = AnimRoot1.transform;
            flag++;
        }
        
        SoundController.m_pIns.PlaySoundByName("Add");
        RankAnim.Play("RankAnim" + flag);
    }

    /// <summary>
    /// Labels the boost effect as the player at the new rank with the best role's icon. It places
    /// the effect on the list entry at BestRank-1, which after the swap is the player's row.
    /// </summary>
    void rankAnim2()
    {
        string iconName = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole, "");
        RankItemInfo component = BoostAnimObj.GetComponent<RankItemInfo>();
        component.InitItemDec("Icon_Num" + RankLogic.m_pIns.BestRank,iconName , "你", GameRunningData.m_pIns.SingleStatisticsInfo.Score );

        BoostAnimObj.transform.localPosition = itemList[RankLogic.m_pIns.BestRank - 1].transform.localPosition;
        BoostAnimObj.SetActive(true);
        BoostAnimObj.GetComponent<Animation>().Play();
    }

    /// <summary>
    /// Renumbers each row by its new list position and returns it to ItemRoot, undoing the
    /// reparenting done for the animation.
    /// </summary>
    void updateRankIcon()
    {
        for (int i = 0; i < RankInfo.RankConfigLst.Count + 1; i++)
        {
            itemList[i].UpdateRankIcon("Icon_Num"+ (i+1),i);
            itemList[i].transform.parent = ItemRoot.transform;
        }

        
    }

    /// <summary>
    /// Copies references from RoleModel's hero model list once, on first access.
    /// </summary>
    private List<GameObject> roleModelLst
    {
        get
        {
            if (_roleModelLst == null)
            {
                _roleModelLst = new List<GameObject>();
                _roleModelLst.AddRange(RoleModel.m_pIns.HeroModelLst);
            }

            return _roleModelLst;
        }
    } 

    private List<GameObject> _roleModelLst;

    private int roleOri;
    private int curShowRoleNum;
    /// <summary>
    /// Hides all hero models and shows the one for BestRole, which is 1-based, hence the minus one.
    /// It first saves the previewed role type and the model's scale so ResetModelAbout can restore
    /// them. Model index 2 gets a larger scale than the others.
    /// </summary>
    private void showMode()
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();
        for (int i = 0; i < roleModelLst.Count; i++)
        {
            if (roleModelLst[i] != null)
            {
                roleModelLst[i].SetActive(false);
            }
        }

        curShowRoleNum = RankLogic.m_pIns.BestRole - 1;
        roleOri =  CharacterPanelLogic.m_pIns.PreSeeRoleType;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = RankLogic.m_pIns.BestRole;

        roleModelLst[curShowRoleNum].SetActive(true);

        formerModelOri = roleModelLst[curShowRoleNum].transform.localScale;

        if (curShowRoleNum == 2) roleModelLst[curShowRoleNum].transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
        else roleModelLst[curShowRoleNum].transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);

        roleModelLst[curShowRoleNum].transform.localPosition = new Vector3(1.17f, 3.1f, 0f);

        

    }

    private Vector3 formerModelOri = new Vector3(0, 0, 0);

    /// <summary>
    /// Expects showMode to have run first; otherwise curShowRoleNum is 0 and formerModelOri is
    /// zero, and that scale is written to the first model.
    /// </summary>
    public void ResetModelAbout()
    {
        AnimRoot1.transform.localPosition = Vector3.zero;
        AnimRoot2.transform.localPosition = Vector3.zero;
        roleModelLst[curShowRoleNum].transform.localScale = formerModelOri;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = roleOri;
    }


    private RankAwardTip _rankAwardTipObj;
    /// <summary>
    /// Registered with PopPackageLogic and initialised once, on first use.
    /// </summary>
    private RankAwardTip rankAwardTipObj
    {
        get
        {
            if (null == _rankAwardTipObj)
            {
                _rankAwardTipObj = PopPackageLogic.m_pIns.RegistTip<RankAwardTip>("RankAwardTip");
                _rankAwardTipObj.Init(this);
            }
            return _rankAwardTipObj;
        }
    }
    private void awardShow()
    {
        rankAwardTipObj.AwardShow(RankLogic.m_pIns.LastRank,RankLogic.m_pIns.BestRank);

    }

    private int riseFromRank;

    /// <summary>
    /// Runs 3 s after the climb and returns without paying if the rank panel is no longer the
    /// current panel.
    /// </summary>
    private void showRankRiseAward()
    {
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.RANK_PANEL)
        {
            return;
        }

        SoundController.m_pIns.PlaySoundByName("LevelUp");

        // Pays the award of each overtaken entry. Rising from 5 to 2 gives i = 5, 4, 3 and config
        // entries 3, 2, 1, the rows that sat at ranks 4, 3 and 2.
        for (int i = riseFromRank; i > RankLogic.m_pIns.BestRank; i--)
        {
            RankAward award = RankInfo.RankConfigLst[i - 2].Award;

            GameRunningData.m_pIns.UpdateGold(award.Coin);
            GameRunningData.m_pIns.UpdateGem(award.Gem);
            if (award.ChipObj != null)
                GameRunningData.m_pIns.CollectionManager.GetItem((StudyItemType)award.ChipObj.CType, award.ChipObj.CCount);
        }

        // Names config entry BestRank-1, the last row overtaken, which now sits directly below the
        // player.
        rankAwardTipObj.ShowRankUpAward(RankLogic.m_pIns.BestRank, RankInfo.RankConfigLst[RankLogic.m_pIns.BestRank - 1].Name);
    }

    public void Invoke_RankAwardOK()
    {
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// Both exits restore the model scale and the previewed role before leaving the panel.
    /// </summary>
    public void Invoke_Return()
    {
        ResetModelAbout();

        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_RestartBtn()
    {
        ResetModelAbout();

        FinishPanelLogic.m_pIns.Invoke_RestartGame();
    }

}
