/*
 * Hands out chest-monster prefabs one at a time from a queue refilled by Reset. It instantiates
 * the next prefab, wires its control to its logic, and forwards travelled distance to the current
 * monster's counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChestMonsterLogicManager : MonoBehaviour {
    public static ChestMonsterLogicManager m_pIns = null;
    public ChestMonsterLogic CurChestMonsterLogic;
    public ChestMonsterControl CurChestMonsterControl;
    public List<GameObject> ChestMonsterPrefabLst;
    List<GameObject> chestMonsterPrefabLstBak = new List<GameObject>();
    void Awake() {
        m_pIns = this;
    }

    //不影响中途本关,初始化数据
    public void Reset() { 
        chestMonsterPrefabLstBak.Clear();
        chestMonsterPrefabLstBak.AddRange(ChestMonsterPrefabLst);
    }

    /// <summary>
    /// Takes from the front of the queue and returns null once it is empty, so each prefab spawns
    /// at most once between Reset calls.
    /// </summary>
    GameObject getChestMonster() {
        
        GameObject retObj = null;
        if (chestMonsterPrefabLstBak.Count > 0) {
            retObj = chestMonsterPrefabLstBak[0];
            chestMonsterPrefabLstBak.RemoveAt(0);
        }
        return retObj;
    }


    public void InitChestMonster(Transform _trans) {
        GameObject tempObj = getChestMonster();
        if (null == tempObj) { 
            return;
        }
        // The prefab must carry both a ChestMonsterLogic and a ChestMonsterControl.
        GameObject monsterObj = (GameObject)GameObject.Instantiate(tempObj);
        
        CurChestMonsterLogic = monsterObj.GetComponent<ChestMonsterLogic>();
        CurChestMonsterControl = monsterObj.GetComponent<ChestMonsterControl>();
        CurChestMonsterControl.Init(CurChestMonsterLogic, _trans);
    }

    public void UpdateDistance(float _deltaDistance) {
        //boss显示后才会出现
        if (CurChestMonsterLogic == null) {
            return;
        }

        CurChestMonsterLogic.Distancer.Update(_deltaDistance);
    }

}
