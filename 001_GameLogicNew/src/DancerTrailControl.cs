/*
 * Polls RoleControl's character state every frame to stop the two dancer weapon trails from
 * emitting whenever the role is not attacking, and once an attack has run past MAX_TIME. A jump
 * also clears every point from both trails. Awake publishes the instance through the static
 * m_pIns.
 */
using UnityEngine;
public class DancerTrailControl : MonoBehaviour
{
    private float timer = 0.0f;
    public static DancerTrailControl m_pIns;
    public MeleeWeaponTrail m_WeaponTrail_Left;
    public MeleeWeaponTrail m_WeaponTrail_Right;
    public static float start = 30f / 900.0f;
    public static float end = 1;
    public static float MAX_TIME = 60f / 50;

    void Awake()
    {
        m_pIns = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void InitWeaponTrail()
    {
    }

    public void ClearWeaponTrail()
    {
        m_WeaponTrail_Left.ClearAllPoint();
        m_WeaponTrail_Right.ClearAllPoint();
        timer = 0.0f;
    }

    public void StartRenderTrail()
    {
    }   

	// Update is called once per frame
	void Update ()
    {
        if( RoleControl.m_pIns.getCharacterState() == CharacterState.Jumping )
        {
            ClearWeaponTrail();
        }
        if(RoleControl.m_pIns.getCharacterState() != CharacterState.Attacking)
        {
            m_WeaponTrail_Left.Emit = false;
            m_WeaponTrail_Right.Emit = false;
            timer = 0.0f;
        }
        else
        {
            timer += Time.deltaTime;
            // MAX_TIME is 60/50 = 1.2 seconds, and timer drops back to zero whenever the state
            // leaves Attacking, so each attack is timed from its own start.
            if (timer > MAX_TIME)
            {
                m_WeaponTrail_Left.Emit = false;
                m_WeaponTrail_Right.Emit = false;
            }
        }
    }
}
