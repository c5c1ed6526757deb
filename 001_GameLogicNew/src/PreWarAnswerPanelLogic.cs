/*
 * Runs a one-question quiz panel used either to earn a magic box or to revive. OnEnter spends one
 * stored free chance while ReviveOnEnter clears the revive chance; both reset the options, draw a
 * random question and shuffle its answers across the option slots. A choice from
 * PreWarQuesOptionsLogic locks further picks, marks the choice right or wrong, reveals the correct
 * slot after one second and calls OnExit after two. OnExit then resumes the game or shows the
 * resurrect tip when a resurrect is in progress, or otherwise rolls a magic box for a right
 * answer.
 */
using UnityEngine;
using System.Collections.Generic;

public class PreWarAnswerPanelLogic : MonoBehaviour
{

    public GameObject PreWarAnsPanel;

    /// <summary>
    /// Read from and written back to local storage on each OnEnter.
    /// </summary>
    int m_nFreePreWarAnswerchance;

    public Animation QuestionAnim_2, QuestionAnim_3;

    public GameObject[] FourRight;

    public GameObject[] FourWrong;

    public UISprite PreWarAnsPanelTitle_Sprite;

    /// <summary>
    /// True from StartAnswerQus until the first choice; MakeChoice ignores calls while it is false.
    /// </summary>
    bool m_BIsCanChoice;

    public UILabel QuestionLabel;

    public PreWarQuesOptionsLogic[] PreWarQuesOptions;

    #region Singleton
    static PreWarAnswerPanelLogic _pInstance = null;
    /// <summary>
    /// When no instance exists yet, the getter asks UILogic to load the panel and then returns
    /// _pInstance, which is non-null only if that load ran Awake.
    /// </summary>
    public static PreWarAnswerPanelLogic m_pInstance
    {
        get
        {
            if (_pInstance == null)
            {
                UILogic.m_pIns.LoadPanel("PreAnswerPanel");
            }
            return _pInstance;
        }

        private set
        {
            _pInstance = value;
        }
    }
    #endregion

    void Awake()
    {
        m_pInstance = this;
        Init();
    }

    #region invoke

    public void OnEnter(CurrencyTypeValuePair[] _cnArr)
    {
        // The stored count defaults to 3, so the first entry saves 2 and shows 2 remaining
        // chances.
        m_nFreePreWarAnswerchance = LocalInfoLogic.m_pIns.GetInt("PreWarAnswerChance", 3);
        m_nFreePreWarAnswerchance--;
        LocalInfoLogic.m_pIns.SetInt("PreWarAnswerChance", m_nFreePreWarAnswerchance);

        MagicBoxView.m_pIns.RefeshRemainChance(m_nFreePreWarAnswerchance);

        PreWarAnsPanel.SetActive(true);

        PreWarAnsPanelTitle_Sprite.spriteName = "Text_Treasure";

        resetOptions();
        resetRightWrong();

        StartAnswerQus();

        // The question text is set synchronously in StartAnswerQus, and the label is toggled 0.1
        // seconds later.
        Invoke("refreshShow", 0.1f);

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void ReviveOnEnter()
    {
        // Reviving does not use the free-chance counter; it sets the stored revive chance to 0
        // instead.
        LocalInfoLogic.m_pIns.SetInt("ReviveAnswerChance", 0);

        PreWarAnsPanel.SetActive(true);

        PreWarAnsPanelTitle_Sprite.spriteName = "Text_Resurrection";

        GameRunningData.m_pIns.m_BIsAnswerRound = true;

        resetOptions();
        resetRightWrong();

        StartAnswerQus();

        Invoke("refreshShow", 0.1f);

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    private void Init()
    {
        // The lists are built only once; each OptionsObj entry must carry a UISprite and a
        // UIButton, since setSprite indexes both lists by slot.
        if (SpriteLst == null || SpriteLst.Count == 0)
        {
            SpriteLst = new List<UISprite>();
            BtnLst = new List<UIButton>();

            for (int i = 0; i < OptionsObj.Length; ++i)
            {
                SpriteLst.Add(OptionsObj[i].GetComponent<UISprite>());
                BtnLst.Add(OptionsObj[i].GetComponent<UIButton>());
            }
        }
    }

    IList<IList<Question>> tQuestionLst = new List<IList<Question>>();

    void StartAnswerQus()
    {
        m_BIsCanChoice = true;
        // Only the first question of the first returned list is used.
        tQuestionLst = QuestionManager.m_pIns.Config.RandomQuestions(1, 5);

        Question _tQuestion = tQuestionLst[0][0];
        string title = _tQuestion.QContent;
        ExMethod.SetText(QuestionLabel, title);
        // At this point the index is in the question's own option order; the shuffle below remaps
        // it to the displayed slot.
        rightOptionIndex = _tQuestion.QAnswerIndex;

        IList<int> tempL = new List<int>();
        int tRightAswIndex = rightOptionIndex;
        for (int i = 0, imax = _tQuestion.QOptionInfo.GetCount(); i < imax; ++i)
        {
            tempL.Add(i);
        }

        // Fills slots from last to first with a random remaining option; for four options with
        // answer 2, if slot 3 draws option 2 then rightOptionIndex becomes 3. PreWarQuesOptions
        // needs at least as many slots as the question has options.
        for (int i = tempL.Count - 1; i >= 0; --i)
        {
            int tR_index = tempL[UnityEngine.Random.Range(0, tempL.Count)];
            PreWarQuesOptions[i].SetOption(_tQuestion.QOptionInfo[tR_index], tRightAswIndex == tR_index);

            if (tRightAswIndex == tR_index)
                rightOptionIndex = i;
            tempL.Remove(tR_index);
        }
    }

    public GameObject[] OptionsObj;

    private IList<UISprite> SpriteLst;
    private IList<UIButton> BtnLst;

    /// <summary>
    /// Slot index of the correct answer after shuffling; showRightAnswer compares it against the
    /// OptionsObj indices.
    /// </summary>
    int rightOptionIndex = -1;

    void refreshShow()
    {
        // Turning the label object off and on again makes Unity run its disable and enable
        // callbacks once more after the text was set.
        QuestionLabel.gameObject.SetActive(false);
        QuestionLabel.gameObject.SetActive(true);
    }

    void resetOptions()
    {
        // Restores every slot's default sprite, visibility and scale before a new question.
        for (int i = 0; i < OptionsObj.Length; ++i)
        {
            setSprite(i, "Panel_Options");
            OptionsObj[i].SetActive(true);
            OptionsObj[i].transform.localScale = new Vector3(1, 1, 1);
        }
        QuestionAnim_2.Play();
    }

    void setSprite(int _index, string _spriteName)
    {
        SpriteLst[_index].spriteName = _spriteName;
        BtnLst[_index].normalSprite = _spriteName;
    }

    public void MakeChoice(FourOptions _option, bool _isRight)
    {
        if (!m_BIsCanChoice)
            return;

        playRightOrWrong(_isRight, _option);

        m_bAnswerRight = _isRight;

        // The result is shown now, the correct slot is revealed after 1 second by
        // playRightOrWrong, and OnExit runs after 2 seconds.
        Invoke("OnExit", 2f);

        m_BIsCanChoice = false;
    }

    void playRightOrWrong(bool _isRight, FourOptions _option)
    {
        if (_isRight) //right
        {
            // The FourOptions value minus one is used as the slot index, for the sprite and for
            // the FourRight and FourWrong markers alike.
            setSprite((int)_option - 1, "Panel_Correct Options");
            FourRight[(int)_option - 1].SetActive(true);
            SoundController.m_pIns.PlaySoundByName("Crecct");
        }
        else
        {
            setSprite((int)_option - 1, "Panel_Error Options");
            FourWrong[(int)_option - 1].SetActive(true);
            QuestionAnim_3.Play();
            SoundController.m_pIns.PlaySoundByName("Wrong");
        }

        Invoke("showRightAnswer", 1f);
    }

    /// <summary>
    /// Clears the markers, then hides every slot except the correct one, which gets the correct
    /// sprite.
    /// </summary>
    void showRightAnswer()
    {
        resetRightWrong();
        for (int i = 0; i < OptionsObj.Length; ++i)
        {
            if (rightOptionIndex != i)
            {
                OptionsObj[i].SetActive(false);
            }
            else
            {
                setSprite(i, "Panel_Correct Options");
            }
        }
    }

    void resetRightWrong()
    {
        // FourWrong must be at least as long as FourRight, since both are indexed by the same
        // loop.
        for (int i = 0; i < FourRight.Length; ++i)
        {
            FourRight[i].SetActive(false);
            FourWrong[i].SetActive(false);
        }
    }

    bool m_bAnswerRight;

    /// <summary>
    /// During a resurrect, a right answer resumes play and a wrong one falls back to the resurrect
    /// tip; outside one, only a right answer rolls a magic box.
    /// </summary>
    public void OnExit()
    {
        PreWarAnsPanel.SetActive(false);

        if (GameUIController.m_pIns.haveShowResurrect)
        {
            if (m_bAnswerRight)
            {
                MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
            }
            else
            {
                MainPanelLogic.m_pIns.ShowResurrectTipReal();
            }
        }
        else
        {
            if (m_bAnswerRight)
                MagicBoxManager.m_pIns.RandomMB();
        }
    }

    /// <summary>
    /// Quitting counts like a wrong answer during a resurrect and does nothing more otherwise.
    /// </summary>
    public void AnswerQuit()
    {
        PreWarAnsPanel.SetActive(false);

        if (GameUIController.m_pIns.haveShowResurrect)
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    public void Invok_ClosePanel()
    {
        // Only hides the panel, without the resurrect or magic-box handling of OnExit.
        PreWarAnsPanel.SetActive(false);
    }
}
