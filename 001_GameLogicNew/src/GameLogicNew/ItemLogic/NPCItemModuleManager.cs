/*
 * Runs the opponent's item effects on the PKControl passed to AddItem, mirroring the player's
 * ItemModuleManager. Timed effects count down in Update and end at zero, and EndAllItem ends them
 * at once. The manager does not grant invincibility after a dash. Among instant items only healing
 * acts; the others are looked up and then ignored.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// 对手道具效果的管理（对应主角的 ItemModuleManager）：道具生效、计时、结束，作用在对手的 PKControl 上。
    /// 效果值为道具配置中对手道具等级的 EffectValue：冲刺、护盾、磁铁、弹簧鞋为持续秒数，回血为初始血量的百分比
    /// </summary>
    public class NPCItemModuleManager
    {
        // 生效中的计时道具 -> 剩余秒数；三种冲刺共用 ICPDash 一项
        private IDictionary<int, float> runningItemMap = new Dictionary<int, float>();

        /// <summary>
        /// Overwritten on every AddItem, so endItem acts on the most recently passed controller,
        /// even for an effect started on an earlier one.
        /// </summary>
        private PKControl curCtrl;

        /// <summary>
        /// Holds the opponent's speed from before the dash, restored in endItem. The old dash is
        /// ended first, so this is never a doubled speed.
        /// </summary>
        private float dashSpeedBack;

        /// <summary>
        /// 吸金币（磁铁）
        /// </summary>
        public bool SorbCoin { get; set; }

        public void AddItem(int _type, int _level, PKControl _ctrl)
        {
            curCtrl = _ctrl;
            float effectValue = ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[_type][_level].EffectValue;
            int module = (_type == ItemType.IBDash || _type == ItemType.IPDash) ? ItemType.ICPDash : _type;
            // 同一效果再次生效时，先结束旧的再重新开始
            if (runningItemMap.ContainsKey(module))
            {
                // Ending first restores RunSpeed before it is read again below.
                endItem(module);
            }

            if (module == ItemType.ICPDash)
            {
                curCtrl.BeInDash = true;
                dashSpeedBack = curCtrl.RunSpeed;
                curCtrl.RunSpeed = dashSpeedBack * ItemModuleManager.DASH_SPEED_FACTOR;
            }
            else if (module == ItemType.IPShield)
            {
                curCtrl.BeInShield = true;
            }
            else if (module == ItemType.ICPMagnet)
            {
                curCtrl.SetEnableSorbCoin(true);
            }
            else if (module == ItemType.ICPJump)
            {
                curCtrl.ActiveJumpItem(ItemModuleManager.JUMP_ITEM_HEIGHT);
            }
            else
            {
                if (_type == ItemType.IPHealHP || _type == ItemType.ICPHealHP)
                {
                    // For example, NPCHP 200 with EffectValue 25 heals 50; the int cast drops any
                    // fraction.
                    curCtrl.HealHP((int)(curCtrl.CurPropetyBak.NPCHP * effectValue / 100f));
                }
                // Instant items other than healing have no effect on the opponent and are never
                // recorded.
                return;
            }
            runningItemMap.Add(module, effectValue);
        }

        public void Update()
        {
            // The keys are copied because endItem removes entries during the loop.
            List<int> moduleLst = new List<int>(runningItemMap.Keys);
            for (int i = 0; i < moduleLst.Count; i++)
            {
                runningItemMap[moduleLst[i]] -= Time.deltaTime;
                if (runningItemMap[moduleLst[i]] <= 0f)
                {
                    endItem(moduleLst[i]);
                }
            }
        }

        public void EndAllItem()
        {
            List<int> moduleLst = new List<int>(runningItemMap.Keys);
            for (int i = 0; i < moduleLst.Count; i++)
            {
                endItem(moduleLst[i]);
            }
        }

        private void endItem(int _module)
        {
            runningItemMap.Remove(_module);
            if (_module == ItemType.ICPDash)
            {
                curCtrl.BeInDash = false;
                curCtrl.RunSpeed = dashSpeedBack;
            }
            else if (_module == ItemType.IPShield)
            {
                curCtrl.BeInShield = false;
            }
            else if (_module == ItemType.ICPMagnet)
            {
                curCtrl.SetEnableSorbCoin(false);
            }
            else if (_module == ItemType.ICPJump)
            {
                curCtrl.RestoreJump();
            }
        }
    }
}
