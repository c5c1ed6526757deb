/*
 * Drives one right-hand weapon trail and a set of wave attack objects for the demon role.
 * StartRenderTrail turns emission on and restarts the timer. Update polls RoleControl's state each
 * frame: it clears the trail points on a jump, turns emission off outside Attacking, and cuts it
 * after MAX_TIME (1.2 s) of unbroken attacking. Start hides the wave objects, ActiveWaveObject
 * shows them by wave number, and CanAttackMonster measures from whichever one is active to decide
 * whether a target is in reach.
 */
using UnityEngine;
public class DemonTrailControl : MonoBehaviour
{
    private float timer = 0.0f;
    public static DemonTrailControl m_pIns;
    public Material[] WeaponTrailMats;
    public MeleeWeaponTrail m_WeaponTrail_Right;
    public static float start = 30f / 900.0f;
    public static float end = 1;
    public static float MAX_TIME = 60f / 50;

    public GameObject m_Wave1Attack1;

    public GameObject m_Wave2Attack1;
    public GameObject m_Wave2Attack2;

    public GameObject m_Wave3Attack1;
    public GameObject m_Wave3Attack2;

    public void InitWeaponTrail()
    {
        m_WeaponTrail_Right.Init();
    }

    public void ClearWeaponTrail()
    {
        m_WeaponTrail_Right.ClearAllPoint();
        timer = 0.0f;
    }

    public void StartRenderTrail()
    {
        m_WeaponTrail_Right.Emit = true;
        timer = 0;
    }    

    void Awake()
    {
        m_pIns = this;

        // This runs in Awake, so RoleLogic.m_pIns must already be assigned or this line throws a
        // NullReferenceException.
        m_WeaponTrail_Right.SetRoot(RoleLogic.m_pIns.transform);
    }    
    
	// Use this for initialization
	void Start () {
        UnActiveWaveObjects();
	}

    /// <summary>
    /// This only switches objects on and never hides another wave, so call UnActiveWaveObjects
    /// first when only one wave should be visible; an index other than 1, 2 or 3 does nothing.
    /// </summary>
    public void ActiveWaveObject(int index)
    {
        if (index == 1)
        {
            m_Wave1Attack1.SetActive(true);
        }
        else if (index == 2)
        {
            m_Wave2Attack1.SetActive(true);
            m_Wave2Attack2.SetActive(true);
        }
        else if (index == 3)
        {
            m_Wave3Attack1.SetActive(true);
            m_Wave3Attack2.SetActive(true);
        }
    }

    public void UnActiveWaveObjects()
    {
        m_Wave1Attack1.SetActive(false);
                     
        m_Wave2Attack1.SetActive(false);
        m_Wave2Attack2.SetActive(false);
                     
        m_Wave3Attack1.SetActive(false);
        m_Wave3Attack2.SetActive(false);
    }

    /// <summary>
    /// The objects are checked in a fixed order and only the first active one is measured; with
    /// none active the result is false. Example: a target 1.5 units from an active m_Wave1Attack1
    /// returns true, while one 2.0 units away returns false because the test is strict.
    /// </summary>
    public bool CanAttackMonster(Vector3 targetPos)
    {
        Vector3 pos;
        if (m_Wave1Attack1.activeSelf)
        {
            pos = m_Wave1Attack1.transform.position;
        }
        else if (m_Wave2Attack1.activeSelf)
        {
            pos = m_Wave2Attack1.transform.position;
        }
        else if (m_Wave3Attack1.activeSelf)
        {
            pos = m_Wave3Attack1.transform.position;
        }
        else if (m_Wave3Attack2.activeSelf)
        {
            pos = m_Wave3Attack2.transform.position;
        }
        else
        {
            return false;
        }

        float d = Vector3.Distance(pos, targetPos);
        if (d < 2f)
            return true;
        else
            return false;
    }

	// Update is called once per frame
	void Update ()
    {
        if (RoleControl.m_pIns.getCharacterState() == CharacterState.Jumping)
        {
            ClearWeaponTrail();
        }
        if(RoleControl.m_pIns.getCharacterState() != CharacterState.Attacking)
        {
            m_WeaponTrail_Right.Emit = false;
            timer = 0.0f;
        }
        else
        {
            timer += Time.deltaTime;
            if (timer > MAX_TIME)
            {
                m_WeaponTrail_Right.Emit = false;
            }
        }
    }
}
