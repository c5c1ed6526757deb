/*
 * Lazily created singleton that runs the rival side of PK mode. It loads rival NPC prefabs and
 * pools them per type. It builds a PKCurNPC for each rival of a turn and wires that rival's
 * statistics events to score updates. It resets or hides the rivals, and it reads per-mode,
 * per-turn rules from PKNPCConfigInfo: NPC level, road difficulty, awards and replay cost. A score
 * is always rebuilt from distance, gold and kills, plus a per-rival bonus kept in deltaScoreMap.
 * PKGameSet picks the next turn and rival from PKHistory, and Init must run first because it
 * creates PKProgressInfoObj.
 */
using System;
using System.Collections.Generic;
using ExtendMethod;
using UnityEngine;
using UI;
using GameLogicNew;

namespace GameLogicNew
{
    public class PKLogic
    {
        private PKNPCConfigInfo _npcConfigInfo;

        public bool DeathIsDefeat = true;

        /// <summary>
        /// Pool of inactive NPC objects per type. GetNPCRival takes from the front of the list, and
        /// RecycleNPC deactivates an object and appends it.
        /// </summary>
        private IDictionary<PKNPCType, IList<GameObject>> cacheMap = new Dictionary<PKNPCType, IList<GameObject>>();

        private PKSI4NPCManager _SI4NPCManager;

        /// <summary>
        /// Rivals of the current turn, at most one per type. ClientSetCurNPC adds each new PKCurNPC
        /// both here and to NPCLst.
        /// </summary>
        public IDictionary<PKNPCType, PKCurNPC> CurNPCMap = new Dictionary<PKNPCType, PKCurNPC>();

        /// <summary>
        /// After ClientSetCurNPC this holds the last type in the array it was given.
        /// </summary>
        public PKNPCType NPCType;

        public IList<PKCurNPC> NPCLst = new List<PKCurNPC>();

        public PKProgressInfo PKProgressInfoObj;

        private PKHistory pkHistoryInfo;

        //存储得分，因为collider不能加1分的接口，只能粗暴地存在这里了
        private IDictionary<PKNPCType, int> deltaScoreMap = new Dictionary<PKNPCType, int>();

        private PKLogic()
        {

        }
        private static readonly object lockHelper = new object();
        private static PKLogic _pIns = null;

        /// <summary>
        /// Score weights: 1 point per unit of distance, nothing for coins, 50 per kill. Example:
        /// length 120, gold 30 and 2 kills give 120 + 0 + 100 = 220 before the bonus.
        /// </summary>
        public static readonly int SCORE_AFFECT_DIS = 1;
        public static readonly int SCORE_AFFECT_COINS = 0;
        public static readonly int SCORE_AFFECT_GHOST = 50;

        /// <summary>
        /// Created on first access. The second null check inside the lock means two threads racing
        /// on that first access still get one instance. The setter body is empty, so assigning to
        /// it has no effect.
        /// </summary>
        public static PKLogic m_pIns
        {
            get
            {
                if (_pIns == null)
                {
                    lock (lockHelper)
                    {
                        if (_pIns == null)
                        {
                            _pIns = new PKLogic();
                        }
                    }
                }
                return _pIns;
            }
            private set
            {

            }
        }

        /// <summary>
        /// Created on first access without locking, unlike the singleton itself.
        /// </summary>
        public PKNPCConfigInfo NPCConfigInfo
        {
            get
            {
                if (_npcConfigInfo == null)
                {
                    _npcConfigInfo = new PKNPCConfigInfo();
                }
                return _npcConfigInfo;
            }
            private set
            {
                _npcConfigInfo = value;
            }
        }

        public PKSI4NPCManager SI4NPCManager
        {
            get
            {
                if (_SI4NPCManager == null)
                {
                    _SI4NPCManager = new PKSI4NPCManager();
                }
                return _SI4NPCManager;
            }
            private set
            {
                _SI4NPCManager = value;
            }
        }

        /// <summary>
        /// Only loads progress here; the PK history is loaded lazily the first time PKHistoryInfo
        /// is read.
        /// </summary>
        public void Init()
        {
            initHistory();
        }

        /// <summary>
        /// Reuses a pooled object of this type when one is waiting and reactivates it; otherwise
        /// loads the prefab at "NPC/" plus the enum name from Resources and instantiates a new
        /// copy.
        /// </summary>
        public GameObject GetNPCRival(PKNPCType _npc)
        {
            GameObject ret;
            if (cacheMap.ContainsKey(_npc) && cacheMap[_npc] != null && cacheMap[_npc].Count > 0)
            {
                ret = cacheMap[_npc][0];
                cacheMap[_npc].RemoveAt(0);
                ret.SetActive(true);
            }
            else
            {
                UnityEngine.Object obj = Resources.Load("NPC/" + _npc.ToString());
                if (obj == null)
                {
                    Debug.Log("NPC/" + _npc.ToString());
                }
                ret = (GameObject)UnityEngine.Object.Instantiate(obj);
                obj = null;
                Resources.UnloadAsset(obj);
            }
            return ret;
        }

        /// <summary>
        /// Deactivates the object before pooling it, and creates the list when the key is missing
        /// or its list is null.
        /// </summary>
        public void RecycleNPC(PKNPCType _npc, GameObject _obj)
        {
            _obj.SetActive(false);
            if (cacheMap.ContainsKey(_npc))
            {
                if (cacheMap[_npc] != null)
                {
                    cacheMap[_npc].Add(_obj);
                }
                else
                {
                    IList<GameObject> npcs = new List<GameObject>();
                    npcs.Add(_obj);
                    cacheMap[_npc] = npcs;
                }
            }
            else
            {
                IList<GameObject> npcs = new List<GameObject>();
                npcs.Add(_obj);
                cacheMap.Add(_npc, npcs);
            }
        }

        /// <summary>
        /// Pools only while the rival still holds an object, so a second call does not put the same
        /// object in the pool twice.
        /// </summary>
        public void RecycleNPC(PKCurNPC _npcInfo)
        {
            if (_npcInfo.NPC4ThisTurn != null)
            {
                RecycleNPC(_npcInfo.NPCType4ThisTurn, _npcInfo.NPC4ThisTurn);
                _npcInfo.RecycleNPC();
            }
        }

        /// <summary>
        /// For each type in _npcArr, any current rival of that type is pooled and replaced by a new
        /// PKCurNPC at _level, placed at the _pos entry with the same index, so _pos must be at
        /// least as long as _npcArr. Afterwards, rivals whose type is not in _npcArr are pooled and
        /// dropped.
        /// </summary>
        public void ClientSetCurNPC(int _level, PKNPCType[] _npcArr, Vector3[] _pos)
        {
            //新的NPC列表添加，注意转职时的覆盖
            for (int i = 0; i < _npcArr.Length; i++)
            {
                PKNPCType npcType = _npcArr[i];
                if (CurNPCMap.ContainsKey(npcType))
                {
                    RecycleNPC(CurNPCMap[npcType]);
                    CurNPCMap[npcType] = null;
                    CurNPCMap.Remove(npcType);
                }
                // The property is looked up by level and type, while the setting depends on the
                // type only.
                PKCurNPC curNPC = new PKCurNPC(npcType, GetNPCRival(npcType), _level);
                curNPC.SetPropertyInfo(NPCConfigInfo.GetNPCPro(_level, npcType));
                curNPC.SetSettingInfo(NPCConfigInfo.GetNPCSetting(npcType));
                CurNPCMap.Add(curNPC.NPCType4ThisTurn, curNPC);
                NPCType = npcType;
                curNPC.NPC4ThisTurn.SetActive(true);
                curNPC.NPC4ThisTurn.transform.position = _pos[i];
                curNPC.NPC4ThisTurn.transform.rotation = Quaternion.identity;
                NPCLst.Add(curNPC);
                //=====在这里修改NPC的状态======
                ROW_TYPE row = ROW_TYPE.MIDDLE;
                // The lane comes from the sign of x: positive gives right, negative gives left,
                // and exactly 0 stays middle.
                if (_pos[i].x > 0)
                {
                    row = ROW_TYPE.RIGHT;
                }
                else if (_pos[i].x < 0)
                {
                    row = ROW_TYPE.LEFT;
                }
                // Assumes the prefab carries a PKControl; the cast result is used without a null
                // check.
                PKControl tControl = (PKControl)curNPC.NPC4ThisTurn.GetComponent(typeof(PKControl));
                tControl.Init(npcType, curNPC.CurSetting, curNPC.CurProperty, row);
                //add event
                curNPC.CurStatisticsInfo.OnGoldChangeEvent += (int obj) =>
                {
                    // Every statistics change rebuilds this rival's score. npcType and tControl
                    // are declared inside the loop, so each handler keeps its own rival. The panel
                    // is updated only in PK mode and only when the theme matches the stat: theme 2
                    // for gold, 1 for length and 5 for kills.
                    UpdateScore(npcType);
                    if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 2)
                    {
                        MainPanelLogic.m_pIns.UpdateNPCScore(obj);
                    }
                };
                curNPC.CurStatisticsInfo.OnLengthChangeEvent += (int obj) =>
                {
                    UpdateScore(npcType);
                    // On a length change, a rival whose skill is HealHP uses it with the new
                    // length value.
                    if (tControl.CurSkill.CurSkillType.Equals(SkillType.HealHP))
                    {
                        ((NPCSkillHealHP)(tControl.CurSkill)).UseHealHPSkill(tControl, obj);
                    }
                    if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 1)
                    {
                        MainPanelLogic.m_pIns.UpdateNPCScore(obj);
                    }
                };
                curNPC.CurStatisticsInfo.OnMonsterKillChangeEvent += (int obj) =>
                {
                    UpdateScore(npcType);
                    if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 5)
                    {
                        MainPanelLogic.m_pIns.UpdateNPCScore(obj);
                    }
                };
            }
            // Types to drop are collected first and removed in a second loop, because removing
            // entries from the dictionary while enumerating it would throw.
            IList<PKNPCType> needClear = new List<PKNPCType>();
            foreach (var item in CurNPCMap)
            {
                if (!_npcArr.Contains<PKNPCType>(item.Key))
                {
                    needClear.Add(item.Key);
                }
            }
            for (int i = 0; i < needClear.Count; i++)
            {
                // The rival is taken out of NPCLst and pooled before its map entry is removed,
                // because both steps look it up through the map.
                NPCLst.Remove(CurNPCMap[needClear[i]]);
                RecycleNPC(CurNPCMap[needClear[i]]);
                CurNPCMap.Remove(needClear[i]);
            }
        }

        /// <summary>
        /// True enters PK mode: each rival's control, collection and statistics are reset, the
        /// bonus totals are cleared so scores restart without bonus, and boss mode is closed. False
        /// leaves PK mode and hides the rivals and the HP display. In both cases the rivals stay in
        /// CurNPCMap and are not pooled.
        /// </summary>
        public void NPCReset(bool _pkState)
        {
            PKRunningLogic.m_pIns.BeInPKModel = _pkState;
            if (_pkState)
            {
                //重置NPC状态
                foreach (var item in CurNPCMap)
                {
                    PKControl tControl = (PKControl)item.Value.NPC4ThisTurn.GetComponent(typeof(PKControl));
                    tControl.Reset();
                    item.Value.CurCollectionInfo.Reset();
                    item.Value.CurStatisticsInfo.Reset();
                }
                deltaScoreMap.Clear();
                BossLogicManager.m_pIns.CloseBossModel();
            }
            else
            {
                foreach (var item in CurNPCMap)
                {
                    item.Value.NPC4ThisTurn.SetActive(false);
                }
                NPCViewLogic.m_pIns.HideHP();
            }
        }

        /// <summary>
        /// The rule string is "offset;low;high". The level is the role level minus offset, clamped
        /// to the range low to high. Example with "2;1;10": role level 15 gives 13 and clamps to
        /// 10, and role level 2 gives 0 and clamps to 1.
        /// </summary>
        public int ComputeNPCLevel(int _modelID, int _turn, int _roleLevel)
        {
            string[] commonInfos = NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].NPCLevelComputeRuleParam.Split(';');
            int ret = _roleLevel - int.Parse(commonInfos[0]);
            int low = int.Parse(commonInfos[1]);
            int high = int.Parse(commonInfos[2]);
            if (ret < low)
            {
                ret = low;
            }
            else if (ret > high)
            {
                ret = high;
            }
            return ret;
        }

        public PKModel GetModelInfo(int _modelID)
        {
            return NPCConfigInfo.ModelMap[_modelID];
        }

        public CurrencyTypeValuePair GetReplayCostFee(int _modelID, int _turn)
        {
            return NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].ReplayCost;
        }

        /// <summary>
        /// The rule string holds three ascending thresholds compared with a strict less-than.
        /// Example with "5;15;30": road 3 is simple, 10 is normal, 20 is hard, and 30 or more is
        /// very hard, so a road equal to a threshold falls into the next level.
        /// </summary>
        public RoadHardLevel GetRoadHardLevel(int _modelID, int _turn, int _roadNum)
        {
            string[] difficultyInfos = NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].RoadDiffChangeRuleParam.Split(';');
            if (_roadNum < int.Parse(difficultyInfos[0]))
            {
                return RoadHardLevel.ROAD_SIMPLE;
            }
            else if (_roadNum < int.Parse(difficultyInfos[1]))
            {
                return RoadHardLevel.ROAD_NORMAL;
            }
            else if (_roadNum < int.Parse(difficultyInfos[2]))
            {
                return RoadHardLevel.ROAD_HARD;
            }
            return RoadHardLevel.ROAD_VERYHARD;
        }

        /// <summary>
        /// Difficulty comes from how many roads have been run in this turn; the theme then picks a
        /// random road of that difficulty and shape.
        /// </summary>
        public RoadID RndRoadID(int _modelID, int _themeID, int _turn, int _roadNum, RoadShapeType _shapeType)
        {
            RoadHardLevel roadHardLevel = this.GetRoadHardLevel(_modelID, _turn, _roadNum);
            return NPCConfigInfo.ThemeMap[_themeID].RndRoadID(roadHardLevel, _shapeType);
        }

        public int GetRoadNum2Change(int _modelID, int _turn)
        {
            return NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn].RoadNumberToChange;
        }

        public PKTheme GetThemeInfo(int _themeID)
        {
            return NPCConfigInfo.ThemeMap[_themeID];
        }

        /// <summary>
        /// Uses the mode stored in PKProgressInfoObj, so Init must have run.
        /// </summary>
        public string[] GetAward(int _turn, bool _success)
        {
            return GetAward(PKProgressInfoObj.CurModelID, _turn, _success);
        }

        /// <summary>
        /// The award string is a list of "type:count" pairs separated by ';', chosen by outcome and
        /// then passed through correctAward.
        /// </summary>
        public string[] GetAward(int _modelID, int _turn, bool _success)
        {
            TurnInfo info = NPCConfigInfo.ModelMap[_modelID].TurnInfoMap[_turn];
            string[] ret = _success ? info.SuccessAward.Split(';') : info.FailAward.Split(';');
            return correctAward(ret);
        }

        /// <summary>
        /// Sums counts per chip type. A character chip for a hero already owned is turned into
        /// currency. If that hero has no chip config, each chip becomes one Gem. Otherwise, for
        /// each purchase price entry, count times price is added to Gem when the currency is GEM
        /// and to Coin otherwise. Chips for heroes not bought yet and non-chip types pass through
        /// unchanged. Example: "Coin:100;Hero chip:2;" for an owned hero priced 50 GEM gives
        /// "Coin:100", "Gem:100" and a final "", in dictionary order.
        /// </summary>
        private string[] correctAward(string[] _strArr)
        {
            IDictionary<ChipType, int> correctDic = new Dictionary<ChipType, int>();
            for (int i = 0; i < _strArr.Length; i++)
            {
                if (_strArr[i].Equals(string.Empty))
                {
                    continue;
                }
                string[] curPair = _strArr[i].Split(':');
                ChipType curType = curPair[0].Convert2EnumType<ChipType>();

                // Chip types from MotherChip upward are character chips, which enum order places after
                // the currency types.
                if (curType >= ChipType.MotherChip)//如果是芯片
                {
                    // Maps the chip to its hero role; LoadedHeroInfoMap is indexed by that role,
                    // so every chip type needs a loaded hero entry.
                    int roleType = RoleLogicNew.HeroType.GetRoleTypeByChipType(curType);
                    //如果已拥有角色
                    if (GameRunningData.m_pIns.LoadedHeroInfoMap[roleType].RoleRunningInfoObj.HeroState != HeroState.NotBought)
                    {
                        if (!ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.ContainsKey(roleType))
                        {
                            curType = ChipType.Gem;
                            if (!correctDic.ContainsKey(curType))
                            {
                                correctDic.Add(curType, int.Parse(curPair[1]) * 1);
                            }
                            else
                            {
                                correctDic[curType] += int.Parse(curPair[1]) * 1;
                            }
                        }
                        else
                        {
                            RoleChipInfo info = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[roleType];
                            for (int j = 0; j < info.PurchasePriceArr.Length; j++)
                            {
                                if (info.PurchasePriceArr[j].CurrencyType == CURRENCY_TYPE.GEM)
                                {
                                    curType = ChipType.Gem;
                                }
                                else
                                {
                                    curType = ChipType.Coin;
                                }

                                if (!correctDic.ContainsKey(curType))
                                {
                                    correctDic.Add(curType, int.Parse(curPair[1]) * (int)info.PurchasePriceArr[j].CurrencyValue);
                                }
                                else
                                {
                                    correctDic[curType] += int.Parse(curPair[1]) * (int)info.PurchasePriceArr[j].CurrencyValue;
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!correctDic.ContainsKey(curType))
                        {
                            correctDic.Add(curType, int.Parse(curPair[1]));
                        }
                        else
                        {
                            correctDic[curType] += int.Parse(curPair[1]);
                        }
                    }
                }
                else
                {
                    if (!correctDic.ContainsKey(curType))
                    {
                        correctDic.Add(curType, int.Parse(curPair[1]));
                    }
                    else
                    {
                        correctDic[curType] += int.Parse(curPair[1]);
                    }
                }
            }
            // One slot more than the map holds, for the empty string at the end. That matches
            // splitting a string with a trailing ';', and AcceptAwards skips it.
            string[] finalRet = new string[correctDic.Count + 1];
            int pos = 0;
            foreach (var item in correctDic)
            {
                finalRet[pos++] = item.Key.ToString() + ":" + item.Value;
            }
            finalRet[pos++] = string.Empty;
            return finalRet;
        }

        /// <summary>
        /// Skips empty entries and hands each "type:count" pair to GameRunningData as a ChipInfo.
        /// An entry without ':' makes curPair[1] throw.
        /// </summary>
        public void AcceptAwards(string[] _awardsArr)
        {
            for (int i = 0; i < _awardsArr.Length; i++)
            {
                if (_awardsArr[i].Equals(string.Empty))
                {
                    continue;
                }
                string[] curPair = _awardsArr[i].Split(':');
                GameRunningData.m_pIns.AcceptReward(new ChipInfo(curPair[0], curPair[1]));
            }
        }

        public int RndThemeID(int _modelID)
        {
            return NPCConfigInfo.ModelMap[_modelID].RndThemeID();
        }

        /// <summary>
        /// Passes the history's list of rival types already recorded to the model's random pick.
        /// </summary>
        public PKNPCType RndNPCType(int _modelID)
        {
            return NPCConfigInfo.ModelMap[_modelID].RndNPCType(PKHistoryInfo.UsedNPCLst);
        }

        /// <summary>
        /// Creates the history and loads it from local storage on first access. The Init call goes
        /// through the property, but the field is already set by then, so the getter returns it
        /// without recursing.
        /// </summary>
        public PKHistory PKHistoryInfo
        {
            get
            {
                if (pkHistoryInfo == null)
                {
                    pkHistoryInfo = new PKHistory();
                    PKHistoryInfo.Init();
                }
                return pkHistoryInfo;
            }
            private set
            {
                pkHistoryInfo = value;
            }
        }

        /// <summary>
        /// Loads the saved mode, theme and turn, then hands the same progress object to
        /// PKRunningLogic.
        /// </summary>
        private void initHistory()
        {
            PKProgressInfoObj = new PKProgressInfo();
            PKProgressInfoObj.LoadLocalArchive();
            PKRunningLogic.m_pIns.Init(PKProgressInfoObj);
        }

        /// <summary>
        /// Counts the kill, finds the multiplier tier and rescales the score by the ratio of that
        /// tier's multiplier to the previous one. _multiArr needs at least one more entry than
        /// _needArr. Example: need {3,5}, multi {1,1.5,2}. At 2 kills, 2-3 &lt; 0 gives tier 1 and
        /// ratio 1.5/1. At 4 kills, 4-3=1 and 1-5 &lt; 0 give tier 2 and ratio 2/1.5. At 9 kills
        /// every tier is reached and the tier stays 2.
        /// </summary>
        public void MultiCompute(PKNPCType _npcType, int[] _needArr, float[] _multiArr)
        {
            CurNPCMap[_npcType].CurStatisticsInfo.MonsterKill++;
            int tKillCount = CurNPCMap[_npcType].CurStatisticsInfo.MonsterKill;
            int tMutiFlag = _multiArr.Length - 1;
            for (int i = 0; i < _needArr.Length; i++)
            {
                // Takes each tier's requirement from the kill count until it goes negative; the
                // tier index is the first one not reached. If every tier is reached, the flag
                // stays at the top tier.
                tKillCount -= _needArr[i];
                if (tKillCount < 0)
                {
                    tMutiFlag = i + 1;
                    break;
                }
            }
            // The gap between the scaled score and the current score goes in as a bonus, so it
            // stays in deltaScoreMap and survives later recomputes. Example: score 200 at ratio
            // 1.5 gives 300, so the bonus is 100.
            UpdateScore(_npcType, (int)(CurNPCMap[_npcType].CurStatisticsInfo.Score * _multiArr[tMutiFlag] / _multiArr[tMutiFlag - 1]) - CurNPCMap[_npcType].CurStatisticsInfo.Score);
        }

        /// <summary>
        /// Runs once for every rival in CurNPCMap. A ScoreBuff skill's returned value goes into the
        /// score bonus, and a CoinBuff skill's returned value is added to gold. Other skills add 0,
        /// and UpdateScore still refreshes the score.
        /// </summary>
        public void Accounts(PKNPCType _npcType)
        {
            foreach (var item in CurNPCMap)
            {
                int tScoreSum = 0;
                int tGoldSum = 0;
                PKControl tControl = (PKControl)item.Value.NPC4ThisTurn.GetComponent(typeof(PKControl));
                if (tControl.CurSkill.CurSkillType == SkillType.ScoreBuff)
                {
                    tScoreSum += ((NPCSkillScoreBuff)tControl.CurSkill).UseScoreBuffSkill(item.Value.CurStatisticsInfo.Score);
                }
                else if (tControl.CurSkill.CurSkillType == SkillType.CoinBuff)
                {
                    tGoldSum += ((NPCSkillCoinBuff)tControl.CurSkill).UseCoinBuffSkill(item.Value.CurStatisticsInfo.Gold);
                }
                UpdateScore(item.Key, tScoreSum);
                item.Value.CurStatisticsInfo.Gold += tGoldSum;
            }
        }

        /// <summary>
        /// Applies the SCORE_AFFECT weights; see the constants above for a worked example.
        /// </summary>
        private int computeScore(int _length, int _coins, int monsterKill)
        {
            return _length * SCORE_AFFECT_DIS + _coins * SCORE_AFFECT_COINS + monsterKill * SCORE_AFFECT_GHOST;
        }

        /// <summary>
        /// Score is always recomputed from distance, gold and kills, then that rival's delta total is
        /// added. A call with 0 only refreshes the score.
        /// </summary>
        public void UpdateScore(PKNPCType _npcType, int _deltaScore = 0)
        {
            deltaScoreMap[_npcType] = deltaScoreMap.GetValueByKey(_npcType) + _deltaScore;
            // Throws for a type that is not in CurNPCMap, so only rivals set up by ClientSetCurNPC
            // can be scored.
            CurNPCMap[_npcType].CurStatisticsInfo.Score = computeScore((int)CurNPCMap[_npcType].CurStatisticsInfo.Length, CurNPCMap[_npcType].CurStatisticsInfo.Gold, CurNPCMap[_npcType].CurStatisticsInfo.MonsterKill) + deltaScoreMap[_npcType];
        }

        /// <summary>
        /// Turns run downward from the configured turn count to 1, and the lowest recorded turn is
        /// the latest one. If it was won at turn 1, the champion panel opens and nothing starts. If
        /// it was won at a higher turn, play moves to the turn below with a new random rival. If it
        /// was lost, the same turn is replayed with the same rival. With no history, play starts at
        /// the top turn. _turnId is ref, so the caller sees the chosen turn.
        /// </summary>
        public void PKGameSet(ref int _turnId, int _hero, int _modeId, int _level)
        {
            PKNPCType tNPC = PKNPCType.Role1;
            if (PKHistoryInfo.HistoryMap.Count > 0)
            {
                int minKey = ItemLogic.ExMethod.GetMinKey<PKHistoryItem>(PKHistoryInfo.HistoryMap);
                if (PKHistoryInfo.HistoryMap[minKey].Success)//均已击败
                {
                    if (minKey == 1)
                    {
                        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKCHAMPIONPANEL, "PKChampionPanel");
                        PKChampingPanel.m_pIns.InitShow();
                        UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
                        return;
                    }
                    else
                    {
                        _turnId = minKey - 1;
                        tNPC = RndNPCType(_modeId);
                    }
                }
                else//打到一半
                {
                    _turnId = minKey;
                    tNPC = PKHistoryInfo.HistoryMap[_turnId].NPCType;
                }
            }
            else//未开始
            {
                _turnId = NPCConfigInfo.GetTurnCount();
                tNPC = RndNPCType(_modeId);
            }
            // Saves the chosen turn to progress, then computes the rival level and records the
            // start with Success false.
            PKProgressInfoObj.CurTurnID = _turnId;
            int tLevel = ComputeNPCLevel(_modeId, _turnId, _level);
            PKHistoryInfo.StartPK(_turnId, _hero, tNPC, tLevel);
        }
    }
}
