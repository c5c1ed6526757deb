/*
 * A thrown projectile. Init parents it to a holder with a trigger collider, zero velocity and an
 * attack value. ThrowAway detaches it, makes the collider solid and pushes it forward.
 * OnCollisionEnter then chooses by the other object's tag: obstacles spawn an effect, the boss and
 * rivals take damage, and trick pads are ignored. Reset detaches it and hides its effect before
 * pooling.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
/// <summary> 飞行道具.
/// </summary>
public class Weapon : MonoBehaviour {
	public WeaponType WeaponType;
														// 武器类型
	/// <summary>
	/// 武器的施加力方向.
	/// </summary>
	public Vector3 ForceDirect = new Vector3(0f,0f,10f);
	public float ForceValue = 200;
														// 武器的特效
	public GameObject WeaponSpecialEffect;
				
														// 属性攻击Z属性							
	public float Attack{ get; private set;}

	/// <summary>
	/// 施加运动方向及力量
	/// </summary>
	/// <param name="param">Parameter.</param>
	public virtual void ThrowAway(object param = null){
		this.gameObject.SetActive (true);
		WeaponSpecialEffect.SetActive (true);
		transform.parent = null;
		transform.localRotation = Quaternion.identity;
		transform.rigidbody.velocity = Vector3.zero;
		// Force scales with the current speed: with ForceDirect (0,0,10), ForceValue 200 and speed
		// 5, it is (0,0,10·5·180) = (0,0,9000).
		transform.rigidbody.AddForce(ForceDirect * (SpeedManager.m_pIns.speed * (ForceValue - 20)));
		// A non-trigger collider is needed for OnCollisionEnter to fire; while held, the trigger
		// setting keeps it from colliding.
		transform.collider.isTrigger = false;
	}

	/// <summary>
	/// 初始化.
	/// </summary>
	/// <param name="_parentTrans">_parent trans.</param>
	/// <param name="_attack">_attack.</param>
	public virtual void Init(Transform _parentTrans,float _attack){
														// 位置，伤害／属性攻击值的初始化

		this.Reset ();
		
		gameObject.SetActive (true);
		
		transform.parent = _parentTrans;
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
		transform.collider.isTrigger = true;
		transform.rigidbody.velocity = Vector3.zero;
		
		Attack = _attack;
	}

	/// <summary>
	/// 将道具的相关参数还原.
	/// </summary>
	public virtual void Reset(){
														// 将武器进行重置
		transform.parent = null;
		transform.collider.isTrigger = true;
		WeaponSpecialEffect.SetActive (false);
	}

														// 碰撞处理
	public virtual void OnCollisionEnter(Collision collisionInfo){
		string otherTag = collisionInfo.transform.tag;
		
		//遇到障碍物
		if (RoleControl.tagHitHpMap.ContainsKey (otherTag)
		    || otherTag.Contains(CommonStr.Instance.CarStr)
            || otherTag.StartsWith(CommonStr.Instance.BridgeStr) || otherTag.StartsWith(CommonStr.Instance.MuQiaoStr)) 
        {
			// The hit effect is spawned slightly toward negative z and destroyed after one second.
			GameObject hitObstacleEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE,this.collider.transform.position + new Vector3(0f,0f,-0.5f),Quaternion.identity);
			GameObject.Destroy(hitObstacleEffect,1f);			
			gameObject.SetActive(false);
		}else if(collisionInfo.transform.CompareTag(CommonStr.Instance.DeathStr)){
			BossLogicManager.m_pIns.CurBossLogic.BeAttack((int)Attack);			
			gameObject.SetActive(false);
		}else if(collisionInfo.collider.CompareTag(CommonStr.Instance.BossWeaponStr)){			
			collisionInfo.transform.GetComponent<BossWeapon>().BeHit(0);
			gameObject.SetActive(false);
		}else if(collisionInfo.collider.CompareTag(CommonStr.Instance.PlayerStr)){
			this.collider.enabled = false;
			this.collider.enabled = true;
		}else if(collisionInfo.collider.CompareTag(CommonStr.Instance.RivalStr)){//生成飞镖命中特效

            //碰撞忽略
            Physics.IgnoreCollision(this.collider, collisionInfo.collider);
            PKControl tempPKControl = (PKControl)collisionInfo.gameObject.GetComponent(typeof(PKControl));
			// Damage is Attack/5 times a random 0.8 to 1.2, truncated, plus 3: Attack 50 gives 8
			// to 12, so 11 to 15.
			tempPKControl.BeAttack((int)(((float)Attack / 5.0f) * UnityEngine.Random.Range(0.8f,1.2f))+3);

			GameObject hitObstacleEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE,transform.position + new Vector3(0f,0f,-0.5f),Quaternion.identity);
			GameObject.Destroy(hitObstacleEffect,1f);			
			gameObject.SetActive(false);
		}
		else if(otherTag.StartsWith("TriggerEnter")){
			gameObject.SetActive(false);
		}
        //碰撞的时候忽略弹簧，加速带，减速带
        else if(collisionInfo.transform.CompareTag(CommonStr.Instance.BounceTrickStr)||
            collisionInfo.transform.CompareTag(CommonStr.Instance.AccelerateTrickStr) ||
            collisionInfo.transform.CompareTag(CommonStr.Instance.DecelerateTrickStr))
        {
            //碰撞忽略
            Physics.IgnoreCollision(collisionInfo.collider, this.collider);
        }
	}

}
