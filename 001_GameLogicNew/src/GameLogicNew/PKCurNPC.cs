/*
 * Holds the state of one rival NPC for the current turn: its type, the spawned GameObject, its
 * level, its config property and setting, its statistics and its collected items. The constructor
 * starts with zeroed statistics and an empty collection. Property and setting stay null until
 * SetPropertyInfo and SetSettingInfo are called.
 */
using UnityEngine;
using System;

namespace GameLogicNew
{
    [Serializable]
    public class PKCurNPC
    {
        public int NPCLevel;

        public PKCurNPC(PKNPCType _type, GameObject _obj, int _level)
        {
            NPCType4ThisTurn = _type;
            NPC4ThisTurn = _obj;
            NPCLevel = _level;
            CurStatisticsInfo = new PKStatisticsInfo(0, 0, 0, 0, 0);
            CurCollectionInfo = new PKItemCollectionManager();
        }

        public PKNPCType NPCType4ThisTurn { get; private set; }

        public UnityEngine.GameObject NPC4ThisTurn { get; private set; }

        public NPCProperty CurProperty { get; private set; }

        public NPCSetting CurSetting { get; private set; }

        public PKStatisticsInfo CurStatisticsInfo { get; private set; }

        public PKItemCollectionManager CurCollectionInfo { get; private set; }

        /// <summary>
        /// Only drops the object reference. PKLogic.RecycleNPC(PKCurNPC) pools the object first and
        /// then calls this, so later recycles skip it.
        /// </summary>
        public void RecycleNPC()
        {
            NPC4ThisTurn = null;
        }

        public void SetPropertyInfo(NPCProperty _info)
        {
            CurProperty = _info;
        }

        public void SetSettingInfo(NPCSetting _info)
        {
            CurSetting = _info;
        }

        public void SetStatisticsInfo(PKStatisticsInfo _info)
        {
            CurStatisticsInfo = _info;
        }

        public void SetCollectionInfo(PKItemCollectionManager _info)
        {
            CurCollectionInfo = _info;
        }
    }
}
