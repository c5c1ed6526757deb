/*
 * Keeps lists of monster objects keyed by road name. AttackMonster counts each attack request,
 * then finds the nearest monster ahead on the road the role is on. It kills that monster only if
 * it is alive and less than 13 units away.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterManager : MonoBehaviour 
{
	public Dictionary<string,List<GameObject>> m_MonsterMap;

    public static MonsterManager m_pIns = null;
    private void Awake()
    {
        m_pIns = this;
        m_MonsterMap = new Dictionary<string, List<GameObject>>();
    }

    public void Clear()
    {
        m_MonsterMap.Clear();
    }

	private void addMonster(string key , GameObject obj)
	{
		// Adding the same object twice stores it twice in the list.
		if (this.m_MonsterMap.ContainsKey(key))
		{
			this.m_MonsterMap[key].Add(obj);
		}
		else
		{
			List<GameObject> list = new List<GameObject>();
			list.Add(obj);
			
			this.m_MonsterMap.Add(key, list);
		}
	}

	public void RemoveMonster(string key)
	{
		if (!this.m_MonsterMap.ContainsKey(key))
		{
			return;
		}

		// The list is emptied before the key is removed. Missing keys are ignored.
		this.m_MonsterMap[key].Clear();
		this.m_MonsterMap.Remove(key);
	}

	/// <summary>
	/// Gets the next monster.
	/// </summary>
	/// <returns>The next monster.</returns>
	public GameObject getNextMonster()
	{
		float distance = Mathf.Infinity;
		GameObject obj = null;
		foreach (KeyValuePair<string,List<GameObject>> ele in this.m_MonsterMap)
		{
            // Only the list keyed by the current road's name is searched.
            if (ele.Key != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
            {
                continue;
            }
            
			for (int i = 0; i < ele.Value.Count; i++)
			{
				MonsterControl control = (MonsterControl) ele.Value[i].GetComponentInChildren(typeof(MonsterControl));
				if (null == control)
				{
					continue;
				}
				float tempDistance = control.RoleDistance();
				// Monsters behind the role are skipped, while a distance of exactly 0 still
				// counts. The result is null when no monster is ahead.
				if (tempDistance < 0)
				{
					continue;
				}
				if (tempDistance < distance)
				{
					distance = tempDistance;
					obj = ele.Value[i];
				}
			}
		}
		return obj;
	}

	public void AttackMonster()
	{
        TouchScreenInput.attNum++;
		GameObject obj = this.getNextMonster();
		if (null == obj)
		{
			return;
		}
		MonsterControl control = (MonsterControl)obj.GetComponentInChildren(typeof(MonsterControl));
		if (null == control)
		{
			return;
		}
		// The nearest monster is chosen before this check, so a dead monster nearest ahead makes
		// the call do nothing, even if a live one lies further on.
		if (!control.CanbeAttack())
		{
			return;
		} 
        // This is the same distance as RoleDistance, but it also logs and writes to
        // TouchScreenInput.LastAttackPositions on every attack.
        if (control.DebugRoleDistance() < 13)
        {
            control.BeAttack();
        }

	}
}
