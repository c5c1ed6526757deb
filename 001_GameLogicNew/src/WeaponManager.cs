/*
 * Pools Weapon instances by WeaponType. GetWeapon takes the oldest collected instance of a type or
 * instantiates the prefab at that type's index. CollectWeapon stores a weapon and hides it, and
 * the timed overload does this later through a coroutine that first calls Reset. weaponMap is
 * created in Start, so both calls need Start to have run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

// 武器的管理.
class WeaponManager : MonoBehaviour
{
    public static WeaponManager m_pIns = null;
    public List<GameObject> PrefabLst;

    private IDictionary<WeaponType, System.Collections.Generic.IList<Weapon>> weaponMap;

    void Awake()
    {
        m_pIns = this;
    }
    // Use this for initialization
    void Start()
    {
        init();
    }

    private void init()
    {
        weaponMap = new Dictionary<WeaponType, System.Collections.Generic.IList<Weapon>>();
    }
    //取武器
    public Weapon GetWeapon(WeaponType _weaponType)
    {
        // PrefabLst must list prefabs in WeaponType enum order, since the enum value is the index.
        GameObject _weaponPrefab = PrefabLst[(int)_weaponType];
        Weapon tempWeapon = null;

        if (weaponMap.ContainsKey(_weaponType) && weaponMap[_weaponType] != null && weaponMap[_weaponType].Count > 0)
        {
            // Takes instances from the front, so the weapon collected earliest is reused first.
            tempWeapon = weaponMap[_weaponType][0];
            weaponMap[_weaponType].RemoveAt(0);
        }

        if (tempWeapon == null)
        {
            GameObject _temp = (GameObject)Instantiate(_weaponPrefab, Vector3.zero, _weaponPrefab.transform.localRotation);
            tempWeapon = _temp.GetComponent<Weapon>();
        }
        return tempWeapon;
    }
    //回收武器
    public void CollectWeapon(Weapon _weapon)
    {
        // The immediate overload does not call Reset; only the delayed path does.
        if (!weaponMap.ContainsKey(_weapon.WeaponType))
        {
            IList<Weapon> list = new List<Weapon>();
            list.Add(_weapon);
            weaponMap.Add(_weapon.WeaponType, list);
        }
        else
        {
            weaponMap[_weapon.WeaponType].Add(_weapon);
        }
        _weapon.gameObject.SetActive(false);
    }

    /// <summary>
    /// 延时回收
    /// </summary>
    /// <param name="_weapon"></param>
    /// <param name="_timeDelay"></param>
    /// <returns></returns>
    private IEnumerator delayCollect(Weapon _weapon, float _timeDelay)
    {
        yield return new WaitForSeconds(_timeDelay);
        _weapon.Reset();
        CollectWeapon(_weapon);
    }
    /// <summary>
    /// 延迟回收武器
    /// </summary>
    /// <param name="_weapon"></param>
    /// <param name="_timeDelay"></param>
    public void CollectWeapon(Weapon _weapon, float _timeDelay)
    {
        // The coroutine runs on this component, so it stops if this manager is disabled or
        // destroyed first.
        StartCoroutine(delayCollect(_weapon, _timeDelay));
    }
}
