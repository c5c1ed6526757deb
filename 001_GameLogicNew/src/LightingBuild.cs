/*
 * Every 3 seconds, spawns the first effect prefab from PrefabInterface at the role's position and
 * parents it to the role. The effect is then offset in the role's local space by a random whole
 * number from -15 to 14 sideways, 10 up and 35 ahead. The integer form of Random.Range excludes
 * the upper bound, which is why the sideways range stops at 14.
 */
using System;
using UnityEngine;

public class LightingBuild : MonoBehaviour
{
    private float m_Timer = 0f;
    public GameObject Camera;
    // Use this for initialization
    private void Start()
    {
    }

    private void Update()
    {
        m_Timer += Time.deltaTime;

        if (m_Timer > 3)
        {
            m_Timer = 0;

            Vector3 pos = RoleControl.m_pIns.gameObject.transform.position;
            GameObject go = (GameObject)Instantiate(PrefabInterface.m_pIns.m_EffectList[0], pos, Quaternion.identity);
            go.transform.parent = RoleControl.m_pIns.gameObject.transform;
            float tr = UnityEngine.Random.Range(-15, 15);
            go.transform.localPosition += new Vector3(tr, 10, 35);
        }
    }
}
