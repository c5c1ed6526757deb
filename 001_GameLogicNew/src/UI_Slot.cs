/*
 * Animates one slot-machine reel as a column that scrolls downward and wraps; SlotData holds its
 * layout in local units, with items 84 apart. LateUpdate moves the reel by state: FAST scrolls at
 * a fixed rate, SLOW covers a precomputed distance over m_fSlowTime and then snaps to an item, and
 * STAY does nothing. A reel with m_bNotifyEnd reports its stop to UI_SlotMachine.
 */
using UnityEngine;

public class SlotData
{
    public static float HEIGHT_ONE = 84.0f;
    public static float HEIGHT_COLUME = 84.0f * 6;

    public static float MAX_HEIGHT = -38.0f;
    public static float MIN_HEIGHT = -458.0f;
    /// <summary>
    /// Equals MIN_HEIGHT plus HEIGHT_COLUME, the position a reel lands on when it wraps from the
    /// bottom.
    /// </summary>
    public static float TURN_HEIGHT = 46.0f;

    public static float MAX_SPEED = -1500;
    public static float MIN_SPEED = 100;       

    public static float[] ITEM_POS = new float[6] { -38.0f - 84.0f * 1, -38.0f - 84.0f * 2, -38.0f - 84.0f * 3, -38.0f - 84.0f * 4, -38.0f - 84.0f * 5, -38.0f };
}

public class UI_Slot : MonoBehaviour {

    public bool m_bNotifyEnd;
    public SLOT_STATE m_State = SLOT_STATE.STAY;
    public float m_fSlowTime = 0.5f;
	
    private float m_fSlowSpeed;
    private float m_fSlowTarget;
    private float m_fTimer;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
    void LateUpdate()
    {
	    if(m_State == SLOT_STATE.STAY)
        {
            return;
        }

        if(transform.localPosition.y <= SlotData.MIN_HEIGHT)
        {
            MoveY(SlotData.HEIGHT_COLUME);
        }

        if(m_State == SLOT_STATE.FAST)
        {
            float delta = SlotData.MAX_SPEED * Time.deltaTime;
            MoveY(delta);   
        }
        else if(m_State == SLOT_STATE.SLOW)
        {
            float fDeltaTimer = Time.deltaTime;
            // The last step is cut to the remaining time, so the total travel matches the distance
            // set by StopAtItem before the snap.
            if(m_fTimer < Time.deltaTime)
            {
                fDeltaTimer = m_fTimer;
            }

            MoveY(m_fSlowSpeed * fDeltaTimer);
            m_fTimer -= Time.deltaTime;

            if(m_fTimer < 0)
            {
                m_fTimer = m_fSlowTime;
                SetY(m_fSlowTarget);
                m_State = SLOT_STATE.STAY;
                if(m_bNotifyEnd)
                {
                    UI_SlotMachine.m_pIns.EndSpin();
                }
            }
        }
        else
        {
            return;
        }
    }
    void MoveY(float yDelta)
    {
        Vector3 pos = transform.localPosition;
        pos.y += yDelta;
        transform.localPosition = pos;
    }

    void SetY(float yValue)
    {
        Vector3 pos = transform.localPosition;
        pos.y = yValue;
        transform.localPosition = pos;

    }

    public void SpinFast()
    {
        m_State = SLOT_STATE.FAST;
    }

    public SLOT_ITEM GetSlotItem()
    {
        if (transform.localPosition.y <= SlotData.MIN_HEIGHT)
        {
            MoveY(SlotData.HEIGHT_COLUME);
        }
        float fTemp = transform.localPosition.y - SlotData.MAX_HEIGHT;
        // Example: y -206 gives (-206 + 38) / -84 = 2, so item 2; the cast truncates and the clamp
        // keeps the index within 0..5.
        float fIndex = fTemp / -SlotData.HEIGHT_ONE;
        int iIndex = (int)fIndex;
        iIndex = Mathf.Clamp((int)fIndex, 0, 5);
        return (SLOT_ITEM)iIndex;
    }

    public void StopAtItem(SLOT_ITEM item)
    {
        int iIndex = (int)item;
        m_fSlowTarget = SlotData.ITEM_POS[iIndex];
        // Distance down to the bottom, then from the wrap point down to the target. Example: y
        // -300 with target -122 gives -158 + (-122 - 46) = -326, so the speed is -652 over 0.5,
        // and after wrapping to 46 the reel ends at -122.
        float delta = SlotData.MIN_HEIGHT - transform.localPosition.y + (m_fSlowTarget - SlotData.TURN_HEIGHT);
        m_fSlowSpeed = delta / m_fSlowTime;
        m_State = SLOT_STATE.SLOW;
        m_fTimer = m_fSlowTime;
    }

    public void SetItemPos(SLOT_ITEM item)
    {
        int iIndex = (int)item;
        m_fSlowTarget = SlotData.ITEM_POS[iIndex];
        SetY(m_fSlowTarget);
    }

    public void SetState(SLOT_STATE state)
    {
        m_State = state;
    }
}
