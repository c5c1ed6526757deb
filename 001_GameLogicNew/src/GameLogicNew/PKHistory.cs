/*
 * Keeps one result record per turn, keyed by turn ID and mirrored to local storage under
 * "PKHistoryItem" plus the turn number. Each record is stored as a semicolon-joined string: turn,
 * role, NPC type as an int, level, and 1 or 0 for success. Init reads records from the highest
 * configured turn downward. StartPK saves an entry with Success false, and FinishPK rewrites it
 * only on a win. UsedNPCLst gathers the rival types seen, and PKLogic.RndNPCType hands it to the
 * model's random pick.
 */
using System.Collections.Generic;

namespace GameLogicNew
{
    public struct PKHistoryItem
    {
        public int TurnID;

        public int RoleType;

        public PKNPCType NPCType;

        public int NPCLevel;

        public bool Success;

        /// <summary>
        /// Parses the string that ToString writes; its trailing ';' yields an empty sixth field,
        /// which is ignored. With fewer than five fields or a non-numeric field this throws.
        /// Example: "3;1;2;5;1;" gives turn 3, role 1, NPC type 2, level 5, success true.
        /// </summary>
        public PKHistoryItem(string _info)
        {
            string[] param = _info.Split(';');
            TurnID = int.Parse(param[0]);
            RoleType = int.Parse(param[1]);
            NPCType = (PKNPCType)int.Parse(param[2]);
            NPCLevel = int.Parse(param[3]);
            Success = int.Parse(param[4]) == 1 ? true : false;
        }

        /// <summary>
        /// 使用;分割的KeyValue
        /// </summary>
        public override string ToString()
        {
            return this.TurnID.ToString() + ";" + this.RoleType.ToString() + ";" + ((int)this.NPCType).ToString() + ";" + this.NPCLevel.ToString() + ";" + (this.Success ? "1" : "0") + ";";
        }
    }

    public class PKHistory
    {
        /// <summary>
        /// Entry for the turn in progress, set by the StartPK overloads and used by the
        /// parameterless FinishPK.
        /// </summary>
        private PKHistoryItem curPKItemInfo;

        public IDictionary<int, PKHistoryItem> HistoryMap = new Dictionary<int, PKHistoryItem>();

        public IList<PKNPCType> UsedNPCLst = new List<PKNPCType>();

        public PKHistory()
        {

        }

        /// <summary>
        /// 加载本地存档
        /// </summary>
        public void Init()
        {
            // Counts down from the configured turn count and stops at the first missing key, so a
            // gap hides every lower turn stored below it.
            for (int i = PKLogic.m_pIns.NPCConfigInfo.GetTurnCount(); i >= 1; i--)
            {
                string localRecord = LocalInfoLogic.m_pIns.GetString("PKHistoryItem" + i, string.Empty);
                if (localRecord.Equals(string.Empty))
                {
                    break;
                }
                PKHistoryItem itemInfo = new PKHistoryItem(localRecord);
                HistoryMap.Add(itemInfo.TurnID, itemInfo);
                UsedNPCLst.Add(itemInfo.NPCType);
            }
        }

        /// <summary>
        /// 开始游戏，传递开始参数。这个过程中，Success是false
        /// </summary>
        public void StartPK(PKHistoryItem _item)
        {
            // The struct is passed by value, so clearing Success here does not change the caller's
            // copy.
            curPKItemInfo = _item;
            curPKItemInfo.Success = false;
            Record(curPKItemInfo);
        }

        public void StartPK(int _turnID, int _roleType, PKNPCType _npcType, int _npcLevel)
        {
            curPKItemInfo.TurnID = _turnID;
            curPKItemInfo.RoleType = _roleType;
            curPKItemInfo.NPCType = _npcType;
            curPKItemInfo.NPCLevel = _npcLevel;
            curPKItemInfo.Success = false;
            Record(curPKItemInfo);
        }

        /// <summary>
        /// 结束游戏，会将Success改为参数。这个过程中，Success是传入的_successState，如果是false就什么都不做（既然都是false了，还要Record干啥？）
        /// </summary>
        public void FinishPK(bool _successState = false)
        {
            // A loss writes nothing, which leaves the entry exactly as StartPK saved it with
            // Success already false.
            if (_successState)
            {
                curPKItemInfo.Success = _successState;
                Record(curPKItemInfo);
            }
        }

        /// <summary>
        /// Works on the passed item rather than the one kept by StartPK; the item is a copy, so the
        /// caller's value is unchanged.
        /// </summary>
        public void FinishPK(PKHistoryItem _item, bool _successState = false)
        {
            if (_successState)
            {
                _item.Success = _successState;
                Record(_item);
            }
        }

        /// <summary>
        /// Inserts or replaces by TurnID, so a later record for the same turn overwrites the
        /// earlier one. Each NPC type is listed once, and the storage write happens on every call.
        /// </summary>
        public void Record(PKHistoryItem _item)
        {
            if (!HistoryMap.ContainsKey(_item.TurnID))
            {
                HistoryMap.Add(_item.TurnID, _item);
            }
            else
            {
                HistoryMap[_item.TurnID] = _item;
            }
            if (!UsedNPCLst.Contains(_item.NPCType))
            {
                UsedNPCLst.Add(_item.NPCType);
            }
            //存储记录
            LocalInfoLogic.m_pIns.SetString("PKHistoryItem" + _item.TurnID, _item.ToString());
        }

        /// <summary>
        /// Clears memory and then deletes storage keys for turns from the configured count down to
        /// 1; records with turn IDs outside that range stay in storage.
        /// </summary>
        public void ClearHistoryRecord()
        {
            UsedNPCLst.Clear();
            HistoryMap.Clear();
            for (int i = PKLogic.m_pIns.NPCConfigInfo.GetTurnCount(); i >= 1; i--)
            {
                LocalInfoLogic.m_pIns.DeleteKey("PKHistoryItem" + i);
            }
        }
    }
}
