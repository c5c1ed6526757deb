/*
 * Applies a study item's buffs to a rival through a handler per BuffType. COIN_NUM adds the value
 * to the rival's gold, and SCORE_NUM routes it through PKLogic.UpdateScore. The float value is cut
 * to an int in both cases.
 */
using System;
using System.Collections.Generic;
using ExtendMethod;

namespace GameLogicNew
{
    public class PKSI4NPCManager
    {
        private IDictionary<BuffType, Action<PKCurNPC, float>> buffAffectMap;
        public PKSI4NPCManager()
        {
            buffAffectMap = new Dictionary<BuffType, Action<PKCurNPC, float>>()
            {
                { BuffType.COIN_NUM, (PKCurNPC _npc, float _param) => {
                    _npc.CurStatisticsInfo.Gold += (int)_param;
                } },
                { BuffType.SCORE_NUM, (PKCurNPC _npc, float _param) => {
                    // Score buffs go through UpdateScore, so the value is added into that rival's
                    // delta total and not straight onto Score.
                    PKLogic.m_pIns.UpdateScore(_npc.NPCType4ThisTurn, (int)_param);
                } }
            };
        }

        /// <summary>
        /// Applies each buff in the list in order, with that buff's value as the handler's
        /// parameter.
        /// </summary>
        public void GiveNPCBuff(PKCurNPC _npc, BuffInfoBase4StudyItem _buffInfo)
        {
            for (int i = 0; i < _buffInfo.BuffLst.Count; i++)
            {
                this.buffAffectMap.GetValueByKey(_buffInfo.BuffLst[i].BuffType4Item, null)(_npc, _buffInfo.BuffLst[i].BuffValue);
            }
        }
    }
}
