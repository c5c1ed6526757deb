/*
 * Moves each unpaused frame and removes itself after LifeTime seconds or when BeHit brings HP to
 * zero. BossLogic sets HurtValue when it spawns the bomb.
 */
using UnityEngine;

/// <summary>
/// Boss 扔出的炸弹：沿跑道朝主角飞来，撞上主角造成 HurtValue 点伤害；
/// 受到的伤害够了（撞上主角）就爆炸消失，被主角的武器打中只被挡住
/// </summary>
public class BossWeapon : MonoBehaviour
{
    public float Speed = 20f;

    public float LifeTime = 5f;

    public int HP = 1;

    private float lifeTimer;

    public int HurtValue { get; set; }

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        // The bomb is spawned with the boss's rotation, which matches the hero's, so moving
        // against forward carries it back toward the hero.
        transform.position -= transform.forward * Speed * Time.deltaTime;
        lifeTimer += Time.deltaTime;
        if (lifeTimer >= LifeTime)
        {
            Destroy(gameObject);
        }
    }

    public void BeHit(int _damage)
    {
        HP -= _damage;
        // With the default HP of 1, the first hit of 1 damage already shows the explosion rather
        // than the hit effect.
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(HP > 0 ? EFFECT_TYPE.EFFECT_BOMB_BEHIT : EFFECT_TYPE.EFFECT_BOMB_EXPLODE, transform.position, Quaternion.identity);
        Destroy(effect, 1f);
        if (HP <= 0)
        {
            Destroy(gameObject);
        }
    }
}
