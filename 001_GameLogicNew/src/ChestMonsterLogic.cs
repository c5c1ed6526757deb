/*
 * Runs one chest monster's states and timers. Init arms a two-phase rate timer and a chain of razz
 * timers, then sets StartAppear. DriveUpdate, given the role and monster positions, starts both
 * timers once the player comes close and dismisses the monster when it is passed or has fled. HP
 * at or below zero sets Dead, which the timer callbacks check before changing state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChestMonsterLogic : MonoBehaviour {
    ChestMonsterInfo curChestMonsterInfo;
    public Timer CurTimer4Razz;
    public Timer CurTimer4Rate;
    public Counter Distancer;
    public IDictionary<StudyItemType, int> CollectMap;
    public int CurGeneralCoinNum;
    public float LastGeneralCoinPosZ;
    public ChestMonsterState CurState;
    int curHP;
    public int CurHP {
        get { return curHP; }
        private set {
            curHP = value;
            if (curHP <= 0) {
                CurState = ChestMonsterState.Dead;
            }
        }
    }

    void Awake() {
        CurTimer4Rate = new Timer();
        CurTimer4Razz = new Timer();
        CollectMap = new Dictionary<StudyItemType, int>();
        Distancer = new Counter(0);
    }

    public void Init(ChestMonsterInfo _curChestMonsterInfo) {
        curChestMonsterInfo = _curChestMonsterInfo;
        CurHP = curChestMonsterInfo.HP;
        // The callback switches to SlowDownRate and re-arms the same timer with SlowDownTime for
        // the StartRunAway step. Reset leaves a timer stopped, so that step counts only after
        // StartCount runs on it again.
        CurTimer4Rate.Reset(DRIVE_TYPE.ONCE, curChestMonsterInfo.ConstantTime, () => {
            if (CurState == ChestMonsterState.Dead) return;
            CurState = ChestMonsterState.SlowDownRate;
            CurTimer4Rate.Reset(DRIVE_TYPE.ONCE, curChestMonsterInfo.SlowDownTime, () => { 
                if (CurState == ChestMonsterState.Dead) return;
                CurState = ChestMonsterState.StartRunAway;
            });
        });

        // A copy is passed because razz removes entries as it goes, which would otherwise empty
        // the config's list.
        razz(new List<float>(curChestMonsterInfo.RazzTimeLst));
        // Unity's integer Random.Range excludes the upper bound, so a range of 20 and 40 yields 20
        // to 39.
        Distancer.Reset(UnityEngine.Random.Range(curChestMonsterInfo.RangeDis2Show.Key, curChestMonsterInfo.RangeDis2Show.Value));
        CollectMap.Clear();
        CurState = ChestMonsterState.Dismiss;
        CurGeneralCoinNum = 0;
        LastGeneralCoinPosZ = 0;

        CurState = ChestMonsterState.StartAppear;
    }

    /// <summary>
    /// Counts down each razz delay in turn by removing the head of the given list, which Init
    /// passes as a copy of the config's RazzTimeLst.
    /// </summary>
    void razz(IList<float> _razzTimeLst) {
        if (_razzTimeLst == null || _razzTimeLst.Count == 0) {
            return;
        }
        CurTimer4Razz.Reset(DRIVE_TYPE.ONCE, _razzTimeLst[0], () => {
            _razzTimeLst.RemoveAt(0);
            razz(_razzTimeLst);
        });
    }

    public bool CanBeAttack {
        get { return CurState == ChestMonsterState.ConstantRate||CurState==ChestMonsterState.SlowDownRate; }
    }

    public virtual void BeAttack(int _damage) {
        if (!CanBeAttack) {
            return;
        }
        // Damage is divided by 5 with integer division. Damage 12 removes 2 HP and drops an item
        // worth 3, while damage below 5 removes nothing but still drops an item worth 1.
        CurHP -= _damage / 5;

        GameObject tempGO = null;
        GameObject tempGO2 = null;
        StudyItemType tempType = curChestMonsterInfo.DropRewardType[UnityEngine.Random.Range(0, curChestMonsterInfo.DropRewardType.Count)];
        if (SceneBuilder.SITypeIndexPairMap.ContainsKey(tempType)) {
            tempGO = PrefabInterface.m_pIns.GetStudyItem(SceneBuilder.GetStudyItemIndex(tempType));
            tempGO2 = (GameObject)Instantiate(tempGO);
            tempGO2.GetComponentInChildren<StudyItem>().SetItemValue((int)(_damage / 5) + 1);
        }
    }

    public void DriveUpdate(Vector3 _rolePos, Vector3 _chestMonsterPos) {
        if (_chestMonsterPos.z - _rolePos.z <= curChestMonsterInfo.StartRunDistance && CurState == ChestMonsterState.StartAppear) {
            CurState = ChestMonsterState.ConstantRate;
            CurTimer4Rate.StartCount();
            CurTimer4Razz.StartCount();
        }
        // The gap is monster z minus role z. Below -5 the player has passed the monster, and at 30
        // or more during StartRunAway it has fled.
        if (_chestMonsterPos.z - _rolePos.z < -5 || (_chestMonsterPos.z - _rolePos.z >= 30 && CurState == ChestMonsterState.StartRunAway)) {
            CurState = ChestMonsterState.Dismiss;
            CurTimer4Rate.PauseCount(true);
            CurTimer4Razz.PauseCount(true);
        }
    }

    public void PauseGame(bool _state) { 
        CurTimer4Rate.PauseCount(_state);
        CurTimer4Razz.PauseCount(_state);
    }

   
}
