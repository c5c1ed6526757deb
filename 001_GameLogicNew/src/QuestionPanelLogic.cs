using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 答题界面: rules page (REGULATION) with today's remaining chances, a round of
/// QSetting.CountsEachTime questions (ANSWER), and a result page (FINISH) whose box gives one role
/// chip (SugarChip or MeiXianChip) per right answer. Each day brings QSetting.DailyTimes free
/// chances; up to QSetting.MaxResetCounts more can be bought for QSetting.GemsForEachReset gems each.
/// </summary>
public class QuestionPanelLogic : MonoBehaviour
{
    public static QuestionPanelLogic m_pIns = null;

    public GameObject RegulationObj;
    public GameObject AnswerObj;
    public GameObject FinishObj;

    public UILabel TotalCoinsTxt;
    public UILabel TotalGemsTxt;
    public UILabel RemainChanceTxt;

    public UILabel QuestionTxt;
    public UILabel QuestionIndexTxt;
    public QuesOptionsLogic[] QuesOptions;
    public GameObject RightObj;
    public GameObject WrongObj;

    public UILabel RightCountTxt;
    public Animation BoxAnim;
    public UISprite AwardIcon;
    public UILabel AwardCountTxt;

    [SerializeField]
    private MoreAnswerChanceTip moreAnswerChanceTip;
    [SerializeField]
    private NoAnswerChanceTip noAnswerChanceTip;

    // 答题奖励的角色碎片
    static readonly ChipType[] awardChipArr = { ChipType.SugarChip, ChipType.MeiXianChip };

    public QuestionState CurQuestionState { get; private set; }

    IList<Question> questionLst;
    int questionIndex;
    int rightCount;
    bool m_BIsCanChoice;
    bool m_bBoxOpened;

    QuestionSetting setting
    {
        get { return QuestionManager.m_pIns.Config.QSetting; }
    }

    void Awake()
    {
        m_pIns = this;
    }

    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (_currencyValue) => TotalCoinsTxt.SetText(_currencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (_currencyValue) => TotalGemsTxt.SetText(_currencyValue);
    }

    public void ChangeQuestionStateShow(QuestionState _state)
    {
        CurQuestionState = _state;
        RegulationObj.SetActive(_state == QuestionState.REGULATION);
        AnswerObj.SetActive(_state == QuestionState.ANSWER);
        FinishObj.SetActive(_state == QuestionState.FINISH);
    }

    /// <summary>
    /// The first call of a day gives back the daily chances and the buyable ones.
    /// </summary>
    public void UpdateRemainChance()
    {
        string today = System.DateTime.Now.ToString("yyyy-MM-dd");
        if (!LocalInfoLogic.m_pIns.GetString("QuestionDate", string.Empty).Equals(today))
        {
            LocalInfoLogic.m_pIns.SetString("QuestionDate", today);
            LocalInfoLogic.m_pIns.SetInt("QuestionResetCount", 0);
            LocalInfoLogic.m_pIns.SetInt("QuestionRemainChance", setting.DailyTimes);
        }
        RemainChanceTxt.SetText(remainChance + "/" + setting.DailyTimes);
    }

    int remainChance
    {
        get { return LocalInfoLogic.m_pIns.GetInt("QuestionRemainChance", setting.DailyTimes); }
        set { LocalInfoLogic.m_pIns.SetInt("QuestionRemainChance", value); }
    }

    public void Invoke_StartAnswer()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        UpdateRemainChance();
        if (remainChance <= 0)
        {
            if (LocalInfoLogic.m_pIns.GetInt("QuestionResetCount", 0) < setting.MaxResetCounts)
            {
                moreAnswerChanceTip.Show((int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
            }
            else
            {
                noAnswerChanceTip.Show();
            }
            return;
        }
        // The chance is spent when the round starts, so leaving it halfway does not give it back.
        remainChance--;
        UpdateRemainChance();

        questionLst = QuestionManager.m_pIns.Config.RandomQuestions(1, setting.CountsEachTime)[0];
        questionIndex = 0;
        rightCount = 0;
        ChangeQuestionStateShow(QuestionState.ANSWER);
        showQuestion();
    }

    void showQuestion()
    {
        Question _question = questionLst[questionIndex];
        QuestionTxt.SetText(_question.QContent);
        QuestionIndexTxt.SetText((questionIndex + 1) + "/" + questionLst.Count);
        for (int i = 0; i < QuesOptions.Length && i < _question.QOptionInfo.GetCount(); i++)
        {
            QuesOptions[i].SetOption(_question.QOptionInfo[i], i == _question.QAnswerIndex);
        }
        RightObj.SetActive(false);
        WrongObj.SetActive(false);
        m_BIsCanChoice = true;
    }

    public void MakeChoice(FourOptions _option, bool _isRight)
    {
        // Only the first tap on a question counts.
        if (!m_BIsCanChoice)
            return;
        m_BIsCanChoice = false;

        RightObj.SetActive(_isRight);
        WrongObj.SetActive(!_isRight);
        if (_isRight)
        {
            rightCount++;
            SoundController.m_pIns.PlaySoundByName("Crecct");
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Wrong");
        }
        Invoke("nextQuestion", 1f);
    }

    void nextQuestion()
    {
        questionIndex++;
        if (questionIndex < questionLst.Count)
        {
            showQuestion();
            return;
        }
        m_bBoxOpened = false;
        AwardIcon.gameObject.SetActive(false);
        AwardCountTxt.SetText(string.Empty);
        RightCountTxt.SetText(rightCount + "/" + questionLst.Count);
        ChangeQuestionStateShow(QuestionState.FINISH);
    }

    /// <summary>
    /// Opens the result box once: one chip of a random answer-chip role per right answer. Back is
    /// blocked while the box animation plays.
    /// </summary>
    public void Invoke_OpenBox()
    {
        if (m_bBoxOpened)
            return;
        m_bBoxOpened = true;
        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = true;
        BoxAnim.Play();
        SoundController.m_pIns.PlaySoundByName("Pumping");

        ChipType _chipType = awardChipArr[Random.Range(0, awardChipArr.Length)];
        if (rightCount > 0)
        {
            GameRunningData.m_pIns.AcceptReward(_chipType, rightCount);
        }
        AwardIcon.spriteName = IconTool.GetIconName(_chipType);
        AwardIcon.gameObject.SetActive(rightCount > 0);
        AwardCountTxt.SetText("X" + rightCount);
        Invoke("boxAnimOver", 1.5f);
    }

    void boxAnimOver()
    {
        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;
    }

    public void Invoke_MoreAnswerChanceYes()
    {
        CurrencyTypeValuePair[] _needArr = { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, setting.GemsForEachReset) };
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughNoPop(_needArr))
        {
            // Too few gems: the smallest gem pack is bought, and PopPackageLogic calls this again
            // once it is paid.
            Singleton<QuestionLogic>.Instance.BuyQuesChance = true;
            PayManager.m_pIns.callPluginPurchase(PayType.Item9);
            return;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(_needArr);
        LocalInfoLogic.m_pIns.SetInt("QuestionResetCount", LocalInfoLogic.m_pIns.GetInt("QuestionResetCount", 0) + 1);
        remainChance++;
        Invoke_StartAnswer();
    }

    public void Invoke_MoreAnswerChancNo()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_HaveNoChanceOK()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Leaving in the middle of a round ends it; its chance stays spent.
    /// </summary>
    public void Invoke_ReturnYesForUILogic()
    {
        CancelInvoke("nextQuestion");
        ChangeQuestionStateShow(QuestionState.REGULATION);
        UpdateRemainChance();
    }
}
