/*
 * Rotates a hero model around its vertical axis while the player drags, using touch on Android and
 * iOS and the left mouse button elsewhere. It also plays a level-up effect with its sound. Reset
 * must set the transform before any drag, since input handling reads it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleModel : MonoBehaviour {
    public static RoleModel m_pIns = null;
    public GameObject LevelUpEffectRoot;
    
    public Vector2 m_TouchStartPoint = Vector2.zero;
    
    private bool m_bTouch = false;
    
    public List<GameObject> HeroModelLst;

    public bool ActiveState;
    Quaternion oriRotation = Quaternion.identity;

    Transform transCache;

    public GameObject Effect;

    void Awake() {
        m_pIns = this;
        Input.multiTouchEnabled=false;
    }
    
	// Update is called once per frame
	void Update () {
        // Clearing m_bTouch while inactive makes the next drag start fresh.
        if (!ActiveState) {
            m_bTouch = false;
            return;
        }
		if(Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer) {
			ProcessInput4Mobile();
		}else{
			ProcessInput4PC();
		}
	}
	
	void ProcessInput4Mobile(){
		if(Input.touches.Length == 0) {
			m_bTouch = false;
			return;
		}
		
		// On the first frame of a drag, the start point and the model's rotation are recorded, so
		// later frames rotate relative to them rather than to the previous frame.
		if(!m_bTouch) {
			m_bTouch = true;
			m_TouchStartPoint = Input.touches[0].position;
            oriRotation = transCache.localRotation;
		}
		
		Vector2 deltaVec = Input.touches[0].position - m_TouchStartPoint;
        if (deltaVec != Vector2.zero) {
            rotateLogic(deltaVec * -1.0f);
        }
	}
	
	void ProcessInput4PC(){
		if(!Input.GetMouseButton(0)) {
			m_bTouch = false;
			return;
		}
		
		if(!m_bTouch) {
			m_bTouch = true;
			m_TouchStartPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            oriRotation = transCache.localRotation;
            
		}
		
		Vector2 deltaVec = new Vector2((Input.mousePosition.x - m_TouchStartPoint.x), (Input.mousePosition.y- m_TouchStartPoint.y));
        if (deltaVec != Vector2.zero)
        {
            rotateLogic(deltaVec * -1.0f);
        }
	}

    void rotateLogic(Vector2 deltaVec) {
        // The yaw is the starting yaw plus half the negated horizontal drag, and a Lerp factor of
        // 1 returns the target outright. For example, a 100-pixel drag to the right lowers the yaw
        // by 50 degrees from where the drag began.
        transCache.localRotation = Quaternion.Lerp(transCache.localRotation, Quaternion.Euler(new Vector3(0, (deltaVec.x / 2) + oriRotation.eulerAngles.y, 0)),1.0f);
    }
    
    public void Reset(Transform _trans) {
        transCache = _trans;
        transCache.localRotation = Quaternion.identity;
    }

    public void ShowSpecialEffect() { 
        LevelUpEffectRoot.SetActive(true);
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELUP3);
        effect.transform.parent = LevelUpEffectRoot.transform;
        effect.transform.localPosition = new Vector3(-1.0f, 1.0f, 1.0f);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
}
