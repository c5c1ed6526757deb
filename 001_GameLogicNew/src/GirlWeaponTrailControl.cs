/*
 * Holds four weapon trail references and the same timing constants as the other trail controls,
 * and publishes the instance through the static m_pIns in Awake. Calling InitWeaponTrail,
 * ClearWeaponTrail or StartRenderTrail has no effect.
 */
using UnityEngine;
public class GirlWeaponTrailControl : MonoBehaviour
{
    public static GirlWeaponTrailControl m_pIns;
    public MeleeWeaponTrail m_WeaponTrail_Left1;
    public MeleeWeaponTrail m_WeaponTrail_Left2;
    public MeleeWeaponTrail m_WeaponTrail_Left3;
    public MeleeWeaponTrail m_WeaponTrail_Right;
    public static float start = 30f / 900.0f;
    public static float end = 1;
    public static float MAX_TIME = 60f / 50;

    void Awake()
    {
        m_pIns = this;
    }

	// Use this for initialization
	void Start () {
	    
	}

    public void InitWeaponTrail()
    {
    }

    public void ClearWeaponTrail()
    {
    }

    public void StartRenderTrail()
    {
    } 
}
