/*
 * Runs the reward slot machine that follows a parent-child race. StartScroll picks the child's or
 * the parents' reward texts and odds, fills the reel from a pool of item objects, lays them out
 * and prompts that side to draw. Scroll draws the result up front and starts the Move coroutine,
 * which spins the reel root, wraps it twice and eases it onto the drawn row. After the spin, timed
 * Invoke calls clear a flash mask and later pass the text to the panel and return the reel items
 * to the pool, while Update keeps the status label blinking.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QZSlotManager : MonoBehaviour
{
    public QZItem DecObj;
    public GameObject SlotRoot;
    /// <summary>
    /// Items currently on the reel, in layout order; InitDesc appends to it and ResetQZItem empties
    /// it.
    /// </summary>
    public List<QZItem> item;
    public UILabel[] rewardListLab;

    /// <summary>
    /// Per-second step used in Move's Translate; the spin only ends once the root's local y falls
    /// below -651 twice, so this value must drive localPosition.y downward.
    /// </summary>
    public float slotSpeed;
    private int resultNum;
    private int slotTimes = 0;
    private int slotResult = 0;

    /// <summary>
    /// Move sets this when spinning starts and only StartScroll clears it, so Scroll runs once per
    /// StartScroll.
    /// </summary>
    private bool curIsRunning; //当前是否在运行...

    //声音
    AudioSource QzSlotAS;
    //抽奖结果描述
    public UILabel LotteryResultDesc;
    //闪烁倒计时
    float m_fFlashTimer = 0.0f;

    //父母方下的全部减少项
    List<string> Descinfo = new List<string>();
    //父母方的抽奖比率区间
    public IDictionary<int, int> SlotProMap = new Dictionary<int, int>();
    //父母方的结果描述
    private List<string> ParentDescinfo = new List<string>()
    {
        "★宝贝周末按时起床1次★",
        "★宝贝帮忙洗碗1次★",
        "★宝贝周末按时起床1次★",
        "★宝贝为爸爸妈妈画1幅画★",
        "★宝贝帮忙拖地1次★",
        "★宝贝按时早睡1次★",
        "★宝贝为爸爸妈妈讲1个故事★",
        "★宝贝带爸爸妈妈出去玩1次★",
        "★宝贝听爸爸妈妈话1次★",
        "★宝贝帮忙拖地1次★",
    };
    //父母方的结果描述区间
    public IDictionary<int, int> ParentSlotProMap = new Dictionary<int, int>()
        {
            { 15,0 },
            { 30,1 },
            { 40,2 },
            { 55,3 },
            { 70,4 },
            { 80,5 },
            { 90,6 },
            { 100,7 },
        };
    //孩子方的结果描述
    private List<string> ChildDescinfo = new List<string>()
    {
        "★爸爸妈妈帮宝贝买一个玩具★",
        "★爸爸妈妈口头表扬宝贝3次★",
        "★爸爸妈妈给宝贝发一朵小红花★",
        "★爸爸妈妈摸头并拥抱宝贝1次★",
        "★爸爸妈妈帮宝贝买一个玩具★",
        "★爸爸妈妈买一个宝贝喜欢吃的东西★",
        "★爸爸妈妈带宝贝去游乐场玩1次★",
        "★宝贝获得半小时自由活动时间★",
        "★爸爸妈妈陪宝贝做游戏1次★",
        "★爸爸妈妈摸头并拥抱宝贝1次★",
    };
    //孩子方的结果描述区间
    public IDictionary<int, int> ChildSlotProMap = new Dictionary<int, int>()
        { 
            { 15,0 },
            { 30,1 },
            { 45,2 },
            { 55,3 },
            { 70,4 },
            { 80,5 },
            { 90,6 },
            { 100,7 },
        };

    //抽到的
    IList<QZItem> cacheItemLst = new List<QZItem>();

    //弹起抽奖
    public Animation StartBtnAnim;

    //抽奖时亮光遮罩
    public UISprite AwardMask;

    //抽奖动画--通知球控制哪些不要动
    public GameObject LottoryEffectRoot;

    public TweenPosition RewardListTween;
    public GameObject ArrowUp;
    public GameObject ArrowDown;
    /// <summary>
    /// Whether the reward list is out; ShowOrHideRewardList flips it together with the tween and
    /// arrows.
    /// </summary>
    bool isShow;

    public static QZSlotManager m_pIns = null;

    /// <summary>
    /// While the result label has text, it toggles on or off each time the 0.5-second timer runs
    /// out.
    /// </summary>
    private void Update()
    {
        if (string.IsNullOrEmpty(LotteryResultDesc.text))
        {
            return;
        }
        m_fFlashTimer -= Time.deltaTime;
        if (m_fFlashTimer <= 0.0f)
        {
            LotteryResultDesc.gameObject.SetActive(!LotteryResultDesc.gameObject.activeSelf);
            m_fFlashTimer = 0.5f;
        }
    }

    /// <summary>
    /// Shows the prompt for whichever side won, restarts the blink from visible, and plays the
    /// "BGM" clip once at the current sound volume.
    /// </summary>
    void FirstsetResultTxt(bool _childWin)
    {
        string lotteryStr;
        if (_childWin)
        {
            lotteryStr = "请宝贝抽奖";
        }
        else
        {
            lotteryStr = "请爸爸妈妈抽奖";
        }
        LotteryResultDesc.SetText(lotteryStr);
        m_fFlashTimer = 0.5f;
        LotteryResultDesc.gameObject.SetActive(true);

        QzSlotAS.Stop();
        QzSlotAS.clip = SoundController.m_pIns.GetSoundClipByName("BGM");
        QzSlotAS.loop = false;
        QzSlotAS.volume = AudioManager.m_pIns.m_SoundVolume;
        QzSlotAS.Play();
    }

    void setResultTxt(string _str)
    {
        LotteryResultDesc.SetText(_str);
        m_fFlashTimer = 0.5f;
        LotteryResultDesc.gameObject.SetActive(true);
    }

    void Awake()
    {
        m_pIns = this;

        QzSlotAS = gameObject.GetComponent<AudioSource>();

        // Sizes the backdrop to the screen's aspect at a height of 800, plus 3. On a 1920×1080
        // screen, 800 / 1080 × 1920 ≈ 1422.2, plus 3, which truncates to 1425.
        LastBG.width = (int)((800.0f / Screen.height * Screen.width) + 3);
    }

    /// <summary>
    /// Takes the oldest pooled item or clones DecObj, then re-enables it and parents it under
    /// SlotRoot with zero position and unit scale, so a reused item keeps no old placement, and
    /// sets its text.
    /// </summary>
    public QZItem GetQZItem(string _desc)
    {
        QZItem retQzitem = null;
        if (cacheItemLst!=null&&cacheItemLst.Count > 0)
        {
            retQzitem = cacheItemLst[0];
            cacheItemLst.RemoveAt(0);
        }
        else
        {
            retQzitem = Instantiate(DecObj, Vector3.zero, Quaternion.identity) as QZItem;
        }
        retQzitem.gameObject.SetActive(true);
        retQzitem.transform.parent = SlotRoot.transform;
        retQzitem.transform.localPosition = Vector3.zero;
        retQzitem.transform.localScale = Vector3.one;

        retQzitem.InitItemDec(_desc);

        return retQzitem;
    }

    /// <summary>
    /// Hides every reel item and moves it to the pool, leaving item empty; without this, the next
    /// InitDesc would append a second set.
    /// </summary>
    public void ResetQZItem()
    {
        while (item.Count > 0)
        {
            item[0].gameObject.SetActive(false);
            cacheItemLst.Add(item[0]);
            item.RemoveAt(0);
        }
    }

    /// <summary>
    /// Clearing curIsRunning here is what lets Scroll run again. The chosen list and map are shared
    /// references, not copies.
    /// </summary>
    public void StartScroll(bool _childWin)
    {
        curIsRunning = false;

        if (_childWin)
        {
            Descinfo = ChildDescinfo;
            SlotProMap = ChildSlotProMap;
        }
        else
        {
            Descinfo = ParentDescinfo;
            SlotProMap = ParentSlotProMap;
        }

        InitDate(_childWin);
    }


    /// <summary>
    /// Order matters: items must exist before Layout places them, and Descinfo must be chosen
    /// before InitRewardList reads it.
    /// </summary>
    private void InitDate(bool _childWin)
    {
        InitDesc();
        Layout();
        InitRewardList();

        FirstsetResultTxt(_childWin);
    }

    /// <summary>
    /// 初始化所有信息
    /// </summary>
    public void InitDesc()
    {
        for (int i = 0; i < Descinfo.Count; i++)
        {
            item.Add(GetQZItem(Descinfo[i]));
        }
    }


    /// <summary>
    /// 排版
    /// </summary>
    public void Layout()
    {
        for (int i = 0, icount = item.Count; i < icount; i++)
        {
            // Rows sit 93 units apart from y = -87, so row 0 is at -87 and row 9 at 750; Move
            // stops on the same 93 spacing.
            item[i].transform.localPosition = new Vector3(-91, 93 * i - 87, -81);
        }
    }

    /// <summary>
    /// 抽奖时"奖励小项列表"显示
    /// </summary>
    public void InitRewardList()
    {
        for (int i = 0; i < rewardListLab.Length; i++)
        {
            // Label i shows description i + 1, so there can be at most Descinfo.Count - 1 labels
            // (nine here) before the read runs past the list.
            rewardListLab[i].SetText(Descinfo[i + 1]);
        }
    }

    public void Scroll()
    {
        if (curIsRunning)
        {
            return;
        }

        resultNum = GetSlotResult();

        StartCoroutine(Move(resultNum));

        setResultTxt("正在抽奖");
        QzSlotAS.Stop();
        QzSlotAS.clip = SoundController.m_pIns.GetSoundClipByName("Rotation");
        QzSlotAS.loop = true;
        QzSlotAS.volume = AudioManager.m_pIns.m_SoundVolume;
        QzSlotAS.Play();


        StartBtnAnim.Play();

    }

    IEnumerator Move(int resultNum)
    {
        // The root starts at y = 0. Each frame moves it by slotSpeed, and whenever it drops below
        // -651 it jumps back to 0 and counts a lap.
        SlotRoot.transform.localPosition = new Vector3(SlotRoot.transform.localPosition.x, 0, SlotRoot.transform.localPosition.z);
        curIsRunning = true;
        while (true)
        {
            SlotRoot.transform.Translate(new Vector3(0, slotSpeed * Time.deltaTime, 0));        //向下滚动

            if (SlotRoot.transform.localPosition.y < -651.0f)//当内容快目视消失时
            {
                // * [恢复]
                SlotRoot.transform.localPosition = new Vector3(SlotRoot.transform.localPosition.x, 0, SlotRoot.transform.localPosition.z);

                slotTimes += 1;

                // After the second lap the root slides down at 300 units per second until it
                // passes -resultNum × 93, then snaps there. For resultNum 2 it stops at -186,
                // which puts row 3 (3 × 93 - 87 = 192) at local y 6; that is Descinfo[resultNum +
                // 1], the row GetResult reads.
                if (slotTimes >= 2)
                {
                    while (SlotRoot.transform.localPosition.y > -resultNum * 93)
                    {
                        SlotRoot.transform.localPosition = new Vector3(SlotRoot.transform.localPosition.x, SlotRoot.transform.localPosition.y + -100.0f * 3 * Time.deltaTime, SlotRoot.transform.localPosition.z);
                        yield return new WaitForSeconds(0.001f);
                    }

                    SlotRoot.transform.localPosition = new Vector3(SlotRoot.transform.localPosition.x, -resultNum * 93, SlotRoot.transform.localPosition.z);

                    slotTimes = 0;

                    break;
                }
            }

            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }

        GetResult();

        setResultTxt("抽奖结束");

        QzSlotAS.Stop();

        // Shows the flash mask, and resetAwardMask clears its alpha 0.5 seconds later. Invoke
        // finds resetAwardMask and ShowResult by name, so renaming them breaks these calls.
        AwardMask.color = new Color(AwardMask.color.r, AwardMask.color.g, AwardMask.color.b, 255.0f);
        Invoke("resetAwardMask", 0.5f);

        GameObject eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LOTTORY);
        eff.transform.parent = LottoryEffectRoot.transform;
        eff.transform.localPosition = Vector3.zero;
        Destroy(eff, 1.0f);
        SoundController.m_pIns.PlaySoundByName("Pumping");
        Invoke("ShowResult", 2f);
    }

    void resetAwardMask()
    {
        AwardMask.color = new Color(AwardMask.color.r, AwardMask.color.g, AwardMask.color.b, 0.0f);
    }


    /// <summary>
    /// Rolls an integer from 0 to 99, because Random.Range excludes the upper bound for ints, then
    /// looks it up in the active odds map. That map's keys rise from 15 to 100 and its values run 0
    /// to 7.
    /// </summary>
    private int GetSlotResult()
    {
        int probability = UnityEngine.Random.Range(0, 100);
        var resultNum = this.SlotProMap.GetResultByKey(probability);
        return resultNum;
    }

    /// <summary>
    /// The +1 matches the reel position traced in Move; with the maps' values 0 to 7, entries 1 to
    /// 8 are returned.
    /// </summary>
    public string GetResult()
    {
        return Descinfo[resultNum + 1];
    }

    /// <summary>
    /// Passing true closes the reward list if it is open and does nothing otherwise. The result
    /// then goes to the panel, and the reel items return to the pool for the next StartScroll.
    /// </summary>
    void ShowResult()
    {
        ShowOrHideRewardList(true);
        QinZiPanelLogic.m_pIns.ShowLottoryResult(GetResult());  //show final resule
        ResetQZItem();
    }

    public UISprite LastBG;
    /// <summary>
    /// 幸运长条（点击切换）
    /// </summary>
    /// <param name="_reset">是否强制赋值隐藏</param>
    public void ShowOrHideRewardList(bool _reset = false)
    {
        if (_reset && !isShow)
        {
            return;
        }
        if (isShow)// 隐藏
        {
            RewardListTween.PlayReverse();
            ArrowUp.SetActive(true);
            ArrowDown.SetActive(false);
            isShow = false;
        }
        else// 显示
        {
            RewardListTween.PlayForward();
            ArrowUp.SetActive(false);
            ArrowDown.SetActive(true);
            isShow = true;
        }
    }
}
