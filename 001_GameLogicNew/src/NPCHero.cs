/*
 * Setting CurNPCType also sets the base Hero's HeroType to the same number. Attack creates a
 * weapon, ignores its collisions with this opponent, throws it, and passes it to
 * WeaponManager.CollectWeapon with 2f.
 */
using UnityEngine;

/// <summary>
/// 对手模型上的英雄脚本：NPC类型与英雄类型取值相同，武器沿用该英雄的武器；对手一出手就把武器扔出去
/// </summary>
public class NPCHero : Hero
{
    private PKNPCType curNPCType;

    public PKNPCType CurNPCType
    {
        get
        {
            return curNPCType;
        }
        set
        {
            curNPCType = value;
            HeroType = (int)value;
        }
    }

    public override void Attack(float _attack = 1, bool _attack1 = false)
    {
        weapon = CreateWeapon(_attack, _attack1);
        // 武器从手上飞出时不能打到扔它的对手自己
        Physics.IgnoreCollision(weapon.collider, collider);
        ThrowAwayWeapon();
        WeaponManager.m_pIns.CollectWeapon(weapon, 2f);
    }
}
