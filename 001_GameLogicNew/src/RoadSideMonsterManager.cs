using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 路边怪物管理: places the roadside monsters of the built roads, which MonsterManager keeps per road
/// name (and attacks and forgets). Each prefab is a path whose animation walks the monster along the
/// road; the paths stop while the game is paused.
/// </summary>
public class RoadSideMonsterManager : MonoBehaviour
{
    public static RoadSideMonsterManager m_pIns = null;

    private bool m_bPause = false;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// The monsters go under the road object, so they leave with it.
    /// </summary>
    public void CreateMonsters(CreateRoadInfo _road, RoadInfo _info)
    {
        PrefabInterface prefabs = PrefabInterface.m_pIns;
        List<GameObject> monsters = new List<GameObject>();
        // A scene that wires no monster art places none.
        for (int i = 0; i < _info.RoadSideMonsterInfoLst.Count && prefabs.m_RoadSideMonsterLst.Length > 0; ++i)
        {
            RoadSideMonsterInfo info = _info.RoadSideMonsterInfoLst[i];
            GameObject obj = (GameObject)Instantiate(prefabs.GetRoadSideMonster((int)info.RoadSideMonsterType));
            obj.transform.parent = _road.m_Obj.transform;
            obj.transform.localPosition = info.Pos;
            MonsterControl control = obj.GetComponentInChildren<MonsterControl>();
            if (control != null)
            {
                control.SetRoadtObject(_road.m_Obj);
            }
            setPause(obj, m_bPause);
            monsters.Add(obj);
        }
        MonsterManager.m_pIns.m_MonsterMap[_road.m_Obj.name] = monsters;
    }

    public void Pause(bool _pause)
    {
        m_bPause = _pause;
        foreach (List<GameObject> monsters in MonsterManager.m_pIns.m_MonsterMap.Values)
        {
            foreach (GameObject obj in monsters)
            {
                setPause(obj, _pause);
            }
        }
    }

    /// <summary>
    /// Every path starts again from its beginning.
    /// </summary>
    public void Reset()
    {
        foreach (List<GameObject> monsters in MonsterManager.m_pIns.m_MonsterMap.Values)
        {
            foreach (GameObject obj in monsters)
            {
                if (obj.animation != null)
                {
                    obj.animation.Stop();
                    obj.animation.Play();
                }
            }
        }
    }

    private static void setPause(GameObject _obj, bool _pause)
    {
        if (_obj.animation != null)
        {
            _obj.animation.enabled = !_pause;
        }
    }
}
