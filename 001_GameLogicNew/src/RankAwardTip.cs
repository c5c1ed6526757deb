/*
 * Rank reward popup driven by the RankPanelLogic passed to Init, which must run before the OK
 * button is used. AwardShow fills the reward slots for a climb from one rank to a better one. It
 * sums coins and lollipops into one slot each and gives each chip reward its own slot. AwardShow
 * then hides the popup, so it runs before ShowRankUpAward. ShowRankUpAward writes whose rank was
 * passed, picks the top-three or lower-rank badge, and shows the popup with a scale tween.
 */
using UnityEngine;

//排行榜奖励弹窗
public class RankAwardTip : MonoBehaviour {

    [SerializeField]
    TweenScale rankAwardTween;

    [SerializeField]
    GameObject rank123;

    [SerializeField]
    UISprite rank123Pic;

    [SerializeField]
    UILabel rank123Txt;

    [SerializeField]
    GameObject rank45;

    [SerializeField]
    UISprite rank45Pic;

    [SerializeField]
    UILabel awardDesc;

    [SerializeField]
    UISprite[] awardPic;

    [SerializeField]
    UILabel[] awardTxt;

    [SerializeField]
    GameObject firstAwardObj;

    [SerializeField]
    UIAtlas mainPanelAtlas;

    [SerializeField]
    UIAtlas otherPanelAtlas;

    [SerializeField]
    UIAtlas tutorialAtlas;

    RankPanelLogic rankPanelLogic;
    public void Init(RankPanelLogic _rankPanelLogic)
    {
        rankPanelLogic = _rankPanelLogic;
    }

    /// <summary>
    /// 显示名次提升，奖励弹窗
    /// </summary>
    /// <param name="_roleNum"></param>
    /// <param name="_name"></param>
    public void ShowRankUpAward(int _roleNum, string _name)
    {
        awardDesc.SetText("[008370]您的名次超过了[-][f42f01]" + _name + "[-][008370]，\n成为：[-]");
        // Ranks 1 to 3 use the rank123 group, with a sprite and a written place. Any other value,
        // e.g. 4, uses rank45 with only the sprite "Icon_Num4". A value of 3 or less outside 1 to
        // 3 gets a sprite but leaves rank123Txt as it was.
        if (_roleNum <= 3)//前三
        {
            rank123.SetActive(true);
            rank45.SetActive(false);
            rank123Pic.spriteName = "Icon_Num" + _roleNum;
            switch (_roleNum)
            {
                case 1:
                    rank123Txt.SetText("第一名");
                    break;
                case 2:
                    rank123Txt.SetText("第二名");
                    break;
                case 3:
                    rank123Txt.SetText("第三名");
                    break;
            }
        }
        else
        {
            rank123.SetActive(false);
            rank45.SetActive(true);
            rank45Pic.spriteName = "Icon_Num" + _roleNum;
        }
        gameObject.SetActive(true);
        rankAwardTween.PlayForward();
    }

    Vector3[] awardBaseScale;

    //设置Icon当前数值
    private void setAwardIcon(int _typeNumebr)
    {
        // Base scales are cached once, so later calls scale from the original size instead of
        // compounding earlier factors.
        if (awardBaseScale == null)
        {
            awardBaseScale = new Vector3[awardPic.Length];
            for (int j = 0; j < awardPic.Length; j++)
            {
                awardBaseScale[j] = awardPic[j].transform.localScale;
            }
        }
        // Slots from index n upward are hidden. With n = 0, as on the second-to-first path, every
        // slot is hidden.
        for (int i = awardPic.Length - 1; i >= _typeNumebr; i--)
        {
            awardPic[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < _typeNumebr; i++)
        {
            awardPic[i].gameObject.SetActive(true);
            // The factor is 0.1 * (6 + n): 2 slots give 0.8 and 4 give 1.0. It multiplies the
            // slot's base localScale, recorded on the first call.
            Vector3 _scale = new Vector3(awardBaseScale[i].x * (0.1f * (6 + _typeNumebr)),
                awardBaseScale[i].y * (0.1f * (6 + _typeNumebr)), 1f);
            awardPic[i].transform.localScale = _scale;
        }
    }

    public void Invoke_RankAwardOK()
    {
        // Notifies the panel before hiding; rankPanelLogic stays null until Init runs.
        rankPanelLogic.Invoke_RankAwardOK();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置升级奖励显示内容
    /// </summary>
    /// <param name="_lastRank"></param>
    /// <param name="_bestRank"></param>
    public void AwardShow(int _lastRank, int _bestRank)
    {
        gameObject.SetActive(false);
        // Climbing from 2 to 1 shows only the fixed first-place reward object and no slots.
        if (_bestRank == 1 && _lastRank == 2)//第二升到第一名，直接获得，小明碎片
        {
            firstAwardObj.SetActive(true);
            setAwardIcon(0);
            return;
        }
        firstAwardObj.SetActive(false);

        int _numIconIndex = 0;//表示用了几个位置显示奖励
        int _coinIconNum = 0;//金币的奖励数量
        int _gemIconNum = 0;//棒棒糖的奖励数量

        // Each rank stepped past contributes the reward at RankConfigLst[i - 2]. From 5 to 3, i =
        // 5 reads index 3 and i = 4 reads index 2. If last is not worse than best, no slot is
        // filled.
        for (int i = _lastRank; i > _bestRank; i--)
        {
            RankAward _awardObj = RankInfo.RankConfigLst[i - 2].Award;
            //显示金币
            if (_awardObj.Coin != 0)
            {
                // The first coin reward takes a new slot. Later ones add to the running total and
                // rewrite the label of the slot whose sprite is ICON_Gold, so coins use one slot
                // per call.
                if (_coinIconNum == 0)//本次之前没有奖励金币
                {
                    awardPic[_numIconIndex].SetSpriteDynamicMax(mainPanelAtlas, "ICON_Gold", 116, 85);
                    _coinIconNum += _awardObj.Coin;
                    awardTxt[_numIconIndex].SetText("金币X" + _coinIconNum);
                    _numIconIndex++;
                }
                else//之前有奖励金币
                {
                    for (int k = 0; k < _numIconIndex; k++)
                    {
                        if (awardPic[k].spriteName == "ICON_Gold")
                        {
                            _coinIconNum += _awardObj.Coin;
                            awardTxt[k].SetText("金币X" + _coinIconNum);
                        }
                    }
                }

                
            }

            //显示棒棒糖
            if (_awardObj.Gem != 0)
            {
                // Lollipops merge into one slot the same way, matched by their sprite name.
                if (_gemIconNum == 0)//本次之前没有奖励
                {
                    awardPic[_numIconIndex].SetSpriteDynamicMax(otherPanelAtlas, "ICON_A box of Lollipop", 91);
                    _gemIconNum += _awardObj.Gem;
                    awardTxt[_numIconIndex].SetText("棒棒糖X" + _gemIconNum);
                    _numIconIndex++;
                }
                else
                {
                    for (int k = 0; k < _numIconIndex; k++)
                    {
                        if (awardPic[k].spriteName == "ICON_A box of Lollipop")
                        {
                            _gemIconNum += _awardObj.Gem;
                            awardTxt[k].SetText("棒棒糖X" + _gemIconNum);
                        }
                    }
                }
                
            }

            //显示碎片
            if (_awardObj.ChipObj != null && _awardObj.ChipObj.CCount != 0)
            {
                // Chips are not merged, so each takes its own slot. A chip type other than the two
                // listed keeps the slot's previous sprite but still gets the count text.
                switch (_awardObj.ChipObj.CType)
                {
                    case ChipType.MotherChip:
                        awardPic[_numIconIndex].SetSpriteDynamicMax(tutorialAtlas, "Fragment_Mum", 91);
                        break;
                    case ChipType.XiaoMingChip:
                        awardPic[_numIconIndex].SetSpriteDynamicMax(tutorialAtlas, "Fragment_Xiaoming", 91);
                        break;
                }
                awardTxt[_numIconIndex].SetText("碎片X" + _awardObj.ChipObj.CCount);
                _numIconIndex++;
            }
            
        }

        // The slots used must stay within awardPic and awardTxt, since each new reward indexes
        // them directly.
        setAwardIcon(_numIconIndex);
    }
}
