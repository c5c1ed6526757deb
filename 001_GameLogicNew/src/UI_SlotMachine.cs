/*
 * Runs a slot machine panel. Each spin spends one slot use from the player's info, a pull draws a
 * result from a shuffle bag and tells every reel where to stop, and EndSpin grants the reward and
 * schedules the next spin or a revive. m_State goes to SLOT_SPIN in BeginSpin, to SLOT_SLOW in
 * PullSlot and to SLOT_DISPLAY in EndSpin, while Finish sets SLOT_STOP and schedules GameOver.
 * Update flashes the result word that matches the state or the spin result while m_fTimer counts
 * down, then leaves it shown. Rewards are actions looked up in slotAwardMap by result item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq.Expressions;
using SimpleFramework.Manager;

/// <summary>
/// SLOT_SPIN and SLOT_DISPLAY take 2 and 3 by following SLOT_BEGINNING. SLOT_STOP is 0, the default
/// value, so a new m_State reads as stopped until SetState or Reset changes it.
/// </summary>
public enum MACHINE_STATE
{
    SLOT_BEGINNING = 1,
    SLOT_SPIN,
    SLOT_DISPLAY,
	SLOT_STOP = 0,
    SLOT_SLOW = 4
};

public enum PANEL_FOLD_STATE
{
    FOLD = 0,
    UNFOLD
}
public class UI_SlotMachine : MonoBehaviour {

    public static UI_SlotMachine m_pIns = null;

    public MACHINE_STATE m_State;

    public static Vector3 FOLD_POS = new Vector3(0, 0, -30);
    public static Vector3 UNFOLD_POS = new Vector3(0, 190, -30);

    public UI_Slot[] m_SlotArray;
    public GameObject[] m_ResultWord;

    public SLOT_ITEM m_SpinResult = SLOT_ITEM.NOTHING;

    public Animation m_PullRoot;

    public int m_SlotNum;

    private float m_fTimer = 0;
    private float m_fFlashTimer = 0;

    public GameObject m_RewardPanel;
    public GameObject m_RewardTipOpen;

    private PANEL_FOLD_STATE m_foldState = PANEL_FOLD_STATE.FOLD;

    /// <summary>
    /// The two money entries hold empty actions, and SlotReward passes an empty action as the
    /// fallback for any item missing from this map.
    /// </summary>
    private readonly IDictionary<SLOT_ITEM, Action> slotAwardMap;

    public UI_SlotMachine()
    {
        slotAwardMap = new Dictionary<SLOT_ITEM, Action>
        {
            {
                SLOT_ITEM.DASH, () =>
                {
                    // The prop manager is read when the action runs, not when the map is built, so
                    // it does not need to exist at construction time.
                    PropLogicManager.m_pIns.PropBoostAhead.BuffPropItemFlagBySlot = true;
                }
            },
            {
                SLOT_ITEM.DOUBLE_COIN, () =>
                {
                    PropLogicManager.m_pIns.PropDoubleCoin.BuffPropItemFlagBySlot = true;
                }
            }, 
            {
                SLOT_ITEM.DOUBLE_SOUL, () =>
                {
                    PropLogicManager.m_pIns.PropDoubleSoul.BuffPropItemFlagBySlot = true;
                }
            }, 
            {
                SLOT_ITEM.MONEY_SMALL, () =>
                {
                    
                }
            }, 
            {
                SLOT_ITEM.MONEY_LARGE, () =>
                {
                    
                }
            }, 

        };
    }

	void Awake () {
		m_pIns = this;
	}

	void Start () 
	{
	    
	}

    public void InitSlotNum(int _slotNum)
    {
        SetSpinNum(_slotNum);   
    }

    /// <summary>
    /// A negative count ends the machine straight away through Finish; a count of zero is stored
    /// and does not stop it.
    /// </summary>
    public void SetSpinNum(int num)
    {
        m_SlotNum = num;
        if (m_SlotNum < 0)
        {
            Finish();
        }
    }

	void Update () 
	{
		// Picks which result word to flash: 6 while beginning, 7 when stopped, or the result
		// item's own value during display. Any other case returns without touching the words.
		int index = 0;
		if( m_State == MACHINE_STATE.SLOT_BEGINNING )
		{
			index = 6;
		}
		else if( m_State == MACHINE_STATE.SLOT_STOP )
		{
			index = 7;
			// Every word is hidden again each frame in SLOT_STOP, so only word 7 can be shown
			// again further down.
			initResultWord();
			m_SpinResult = SLOT_ITEM.NOTHING;
		}
		else if( m_SpinResult != SLOT_ITEM.NOTHING && m_State == MACHINE_STATE.SLOT_DISPLAY )
		{
			index = (int) m_SpinResult;
		}
		else
		{
			return;
		}

		// While m_fTimer is positive the word toggles every 0.5 s; for example, m_fTimer = 3 gives
		// about six toggles, after which the word is forced visible.
		if( m_fTimer <= 0 )
		{
			m_ResultWord[index].renderer.enabled = true;
		}
		else
		{
			m_fTimer -= Time.deltaTime;
			m_fFlashTimer -= Time.deltaTime;
			if (m_fFlashTimer <= 0)
			{
				m_ResultWord[index].renderer.enabled = !m_ResultWord[index].renderer.enabled;
				m_fFlashTimer = 0.5f;
			}
		}
	}

    public void Reset()
    {
        m_SpinResult = SLOT_ITEM.NOTHING;
        initResultWord();
        SetPanelState(PANEL_FOLD_STATE.FOLD);
        Common.Shuffle_INT.ForceShuffle("SlotMachine_Random_Result");
        SetState(MACHINE_STATE.SLOT_BEGINNING);
    }

	void initResultWord()
	{
		for( int i = 0 ; i < m_ResultWord.Length ; i++ )
		{
			m_ResultWord[i].renderer.enabled = false;
		}
	}

    public void BeginSpin()
	{
        // When UseSlot(1) returns false the spin is dropped before any reel moves, and m_State
        // stays as it was.
        if (!GameRunningData.m_pIns.PlayerInfoObj.UseSlot(1))
        {
            MyDebug.LogError("Slot Count Not Enough!!");
            return;
        }

	    for( int i = 0 ; i < m_SlotArray.Length ; i++ )
	    {
	        m_SlotArray[i].SpinFast();
	    }
		initResultWord();

		SetState( MACHINE_STATE.SLOT_SPIN );

	}

	/// <summary>
	/// NOTHING retries after 1 s. REVIVE calls Revive after 2.3 s and flashes for 3 s with no
	/// reward. Every other item grants its reward, flashes for 3 s and starts the next spin after
	/// 2.3 s. Invoke looks up BeginSpin and Revive by name, so renaming them stops these calls.
	/// </summary>
	public void EndSpin()
	{
		if (m_SpinResult == SLOT_ITEM.NOTHING)
		{
			Invoke ("BeginSpin", 1);
			SoundController.m_pIns.PlaySoundByName ("SlotFaild");
		}
        else if (m_SpinResult == SLOT_ITEM.REVIVE)
        {
			Invoke ("Revive", 2.3f);
			m_fTimer = 3;
			SoundController.m_pIns.PlaySoundByName ("SlotWin");
		}
		else
		{
			SlotReward( m_SpinResult );
			Invoke( "BeginSpin" , 2.3f );
			m_fTimer = 3;
            if (m_SpinResult != SLOT_ITEM.MONEY_LARGE && m_SpinResult != SLOT_ITEM.MONEY_SMALL)
                SoundController.m_pIns.PlaySoundByName("SlotWin");
            else
                SoundController.m_pIns.PlaySoundByName("SlotWinCoins");
		}
			

		// This is set after every branch. For NOTHING, Update then returns early and shows no
		// word.
		m_State = MACHINE_STATE.SLOT_DISPLAY;
        showMoneyReward();
	}

    private void showMoneyReward()
    {
    }

    public void Finish()
    {
        m_State = MACHINE_STATE.SLOT_STOP;
        // Word 7 is the same word that Update shows in SLOT_STOP. GameOver runs 2 s later, again
        // called by name.
        m_ResultWord[7].renderer.enabled = true;
        Invoke("GameOver", 2f);
    }

    public void GameOver()
    {
        MusicController.m_pIns.PlayMusicByIndex(4);
        UILogic.m_pIns.ExPanel();
        MainPanelLogic.m_pIns.Return();
    }

	public void Revive()
	{
		UILogic.m_pIns.ExPanel();
		MainPanelLogic.m_pIns.HidLotteryPanel();
		GameUIController.m_pIns.Revive ( 1);
	}

	public void DisplaySlotResult()
	{
	    initResultWord();
        if (m_SpinResult == SLOT_ITEM.NOTHING)
        {
            return;
        }
        int index = (int) m_SpinResult;
        m_ResultWord[index].renderer.enabled = true;
	    m_fTimer = 2;
	}

	public void PullSlot()
	{
	    // A pull only does anything during SLOT_SPIN. Switching to SLOT_SLOW below makes any
	    // further pull do nothing, so one result is drawn per spin.
	    if (m_State == MACHINE_STATE.SLOT_STOP)
	    {
	        return;
	    }
		if( m_State == MACHINE_STATE.SLOT_SPIN )
		{
			m_PullRoot["Pull"].speed = 1.5f;
			m_PullRoot.Play();
			m_SpinResult = SlotRandomResult();
			// On a loss, each reel gets its own draw from a bag holding items 0 to 5, two of each;
			// on a win, every reel stops at the same item.
			if( m_SpinResult == SLOT_ITEM.NOTHING )
			{
				Common.Shuffle_INT.CreateShuffleBag( "SlotMachine_Random_Result_Lose" , new int[]{ 0,0,1,1,2,2,3,3,4,4,5,5} );
				for( int i = 0 ; i < m_SlotArray.Length ; i++ )
				{
					SLOT_ITEM CurrentSlotItem = (SLOT_ITEM) Common.Shuffle_INT.GetShuffle("SlotMachine_Random_Result_Lose") ;
					m_SlotArray[i].StopAtItem( CurrentSlotItem );
				}
				Common.Shuffle_INT.ForceShuffle( "SlotMachine_Random_Result_Lose" );
			}
			else
			{
				for( int i = 0 ; i < m_SlotArray.Length ; i++ )
				{
					m_SlotArray[i].StopAtItem( m_SpinResult );
				}
			}

		    m_State = MACHINE_STATE.SLOT_SLOW;
		}
	}

	public void SlotReward( SLOT_ITEM RewardItem )
	{
		Debug.Log ( "Slot Result  " + RewardItem );
	    ExMethod.GetValueByKey(slotAwardMap, RewardItem, () =>
	    {
	        
	    }).Invoke();
	}

	public void SetState( MACHINE_STATE state  )
	{
		m_State = state;
	}

	SLOT_ITEM SlotRandomResult()
	{
		// The bag has 15 entries: 0 and 3 twice each, 1, 2, 4 and 5 once each, and 6 seven times,
		// which weights the draw heavily toward 6.
		Common.Shuffle_INT.CreateShuffleBag( "SlotMachine_Random_Result" , new int[]
		{
            0,
            0,
			1,
			2,
			3,
			3,
			4,
			5,
			6,6,6,6,6,6,6
		} );
		int result = Common.Shuffle_INT.GetShuffle( "SlotMachine_Random_Result" );
		return (SLOT_ITEM)result;
	}

    public void UpdatePanel()
    {
        if (m_foldState == PANEL_FOLD_STATE.FOLD)
        {
            SetPanelState(PANEL_FOLD_STATE.UNFOLD);
        }
        else
        {
            SetPanelState(PANEL_FOLD_STATE.FOLD);
        }
    }

    /// <summary>
    /// FOLD places the panel at FOLD_POS and shows the open tip with its collider enabled. UNFOLD
    /// lifts the panel 190 units on y and hides the tip and disables its collider.
    /// </summary>
    void SetPanelState(PANEL_FOLD_STATE state)
    {
        m_foldState = state;
        if (m_foldState == PANEL_FOLD_STATE.FOLD)
        {
            m_RewardPanel.transform.localPosition = FOLD_POS;
            m_RewardTipOpen.renderer.enabled = true;
            m_RewardTipOpen.collider.enabled = true;
        }
        else
        {
            m_RewardPanel.transform.localPosition = UNFOLD_POS;
            m_RewardTipOpen.renderer.enabled = false;
            m_RewardTipOpen.collider.enabled = false;
        }
    }
}
