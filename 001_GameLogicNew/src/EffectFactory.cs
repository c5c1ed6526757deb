/*
 * Caches each effect prefab by type on first request, loading it by the enum value's name under
 * Effects, and returns a new instance. Callers own the instances and destroy them, as BossLogic
 * and BossWeapon do after one second.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特效工厂：按特效类型从 Resources/Effects 载入特效预制体（载入一次）并实例化
/// </summary>
public class EffectFactory : MonoBehaviour
{
    public static EffectFactory m_pInstance = null;

    private IDictionary<EFFECT_TYPE, GameObject> effectPrefabMap = new Dictionary<EFFECT_TYPE, GameObject>();

    void Awake()
    {
        m_pInstance = this;
    }

    public GameObject CreateEffect(EFFECT_TYPE _type)
    {
        return CreateEffect(_type, Vector3.zero, Quaternion.identity);
    }

    public GameObject CreateEffect(EFFECT_TYPE _type, Vector3 _pos, Quaternion _rot)
    {
        if (!effectPrefabMap.ContainsKey(_type))
        {
            // A type with no prefab at that path caches null, so later calls do not retry the
            // load.
            effectPrefabMap.Add(_type, Resources.Load<GameObject>("Effects/" + _type.ToString()));
        }
        return (GameObject)Instantiate(effectPrefabMap[_type], _pos, _rot);
    }
}
