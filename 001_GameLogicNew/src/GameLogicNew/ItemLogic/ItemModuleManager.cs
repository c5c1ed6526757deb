/*
 * Applies the player's item effects during a run. AddItem reads the level's EffectValue and maps
 * both dash items onto ICPDash. If that module is already running, it ends it first, then either
 * starts a timed effect and records its seconds in runningItemMap, or applies an instant effect
 * without recording it. Update, driven by its owner each frame, counts the timed effects down and
 * ends each one at zero. EndAllItem ends them all without the post-dash invincibility and forgets
 * the last road used by BeCanCreateItem.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// 跑酷中主角道具效果的管理：道具生效、计时、结束。效果值为道具配置中该等级的 EffectValue：
    /// 冲刺、护盾、磁铁、弹簧鞋为持续秒数，飞机为飞行距离，回血与加血上限为百分比，
    /// 魔法宝箱为加怒气的等级（Common.FeverNum），幸运转盘每个给本局一个抽奖币
    /// </summary>
    public class ItemModuleManager
    {
        // 冲刺时跑速的倍数
        public static readonly float DASH_SPEED_FACTOR = 2f;

        // 弹簧鞋的跳跃高度
        public static readonly float JUMP_ITEM_HEIGHT = 6f;

        // 飞机升到空中航道的时间
        public static readonly float FLY_UP_TIME = 1f;

        // 生效中的计时道具 -> 剩余秒数；三种冲刺共用 ICPDash 一项
        private IDictionary<int, float> runningItemMap = new Dictionary<int, float>();

        /// <summary>
        /// The run speed from before the dash, which endItem restores. A repeated dash first ends
        /// the old one, so this holds the normal speed rather than an already doubled one.
        /// </summary>
        private float dashSpeedBack;

        /// <summary>
        /// Set when the dash came from IBDash; endItem then also hides the limit-dash display.
        /// </summary>
        private bool limitDash;

        /// <summary>
        /// -1 means no road is remembered, so the next road may spawn an item.
        /// </summary>
        private int lastItemRoadID = -1;

        /// <summary>
        /// 吸金币（磁铁）
        /// </summary>
        public bool SorbCoin { get; set; }

        public void AddItem(int _type, int _level)
        {
            // The dictionary indexers throw if the type or level is missing from the item config.
            float effectValue = ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[_type][_level].EffectValue;
            int module = (_type == ItemType.IBDash || _type == ItemType.IPDash) ? ItemType.ICPDash : _type;
            // 同一效果再次生效时，先结束旧的再重新开始
            if (runningItemMap.ContainsKey(module))
            {
                // Passing false means that restarting an effect does not grant invincibility. For
                // a dash it also restores the speed before startDash saves it again.
                endItem(module, false);
            }

            if (module == ItemType.ICPDash)
            {
                startDash(_type == ItemType.IBDash);
            }
            else if (module == ItemType.IPShield)
            {
                RoleRunLogic.m_pIns.BeInShield = true;
            }
            else if (module == ItemType.ICPMagnet)
            {
                RoleRunLogic.m_pIns.SetEnableSorbCoin(true);
            }
            else if (module == ItemType.ICPJump)
            {
                RoleControl.m_pIns.ActiveJumpItem(JUMP_ITEM_HEIGHT);
            }
            else
            {
                // Instant items return before they are added to the map, so they never block item
                // spawning in BeCanCreateItem.
                useInstantItem(_type, effectValue);
                return;
            }
            // The stored value is the remaining seconds; for example, a magnet with EffectValue 8
            // runs for 8 seconds.
            runningItemMap.Add(module, effectValue);
        }

        /// <summary>
        /// 一块路面只生成一个道具，有道具效果进行中或在空中时不生成
        /// </summary>
        public bool BeCanCreateItem(int _roadID)
        {
            // A refused road is not remembered; only a successful call updates lastItemRoadID.
            if (_roadID == lastItemRoadID || runningItemMap.Count > 0 || FlyControl.m_pIns.BeInAir)
            {
                return false;
            }
            lastItemRoadID = _roadID;
            return true;
        }

        public void Update()
        {
            // The keys are copied because endItem removes entries, and changing a Dictionary while
            // enumerating it throws.
            List<int> moduleLst = new List<int>(runningItemMap.Keys);
            for (int i = 0; i < moduleLst.Count; i++)
            {
                runningItemMap[moduleLst[i]] -= Time.deltaTime;
                if (runningItemMap[moduleLst[i]] <= 0f)
                {
                    endItem(moduleLst[i], true);
                }
            }
        }

        public void EndAllItem()
        {
            List<int> moduleLst = new List<int>(runningItemMap.Keys);
            for (int i = 0; i < moduleLst.Count; i++)
            {
                endItem(moduleLst[i], false);
            }
            lastItemRoadID = -1;
        }

        private void useInstantItem(int _type, float _effectValue)
        {
            if (_type == ItemType.IBMoreHP)
            {
                // For example, EffectValue 20 gives a rate of 0.2, and the encouragement shows 0.2
                // / 1.2, about 0.167.
                float rate = _effectValue / 100f;
                RoleRunLogic.m_pIns.AddUpperHP(rate);
                // 加出来的部分占新血量上限的比例
                MainPanelLogic.m_pIns.ShowLoveEncourage(rate / (1f + rate));
            }
            else if (_type == ItemType.IPHealHP || _type == ItemType.ICPHealHP)
            {
                RoleRunLogic.m_pIns.HealHP(_effectValue / 100f);
            }
            else if (_type == ItemType.IBPlane || _type == ItemType.ICPPlane)
            {
                SceneBuilder.m_pIns.PlaneSceneBuilder.CreateFirstRoad();
                FlyControl.m_pIns.FlyUpToPos(new Vector3(0f, SceneBuilder4Plane.SkyHeight, 0f), FLY_UP_TIME);
                // For planes the EffectValue is a flight distance, not a duration.
                FlyControl.m_pIns.SetConditionFlyDistance(_effectValue);
            }
            else if (_type == ItemType.ICPBoxFever)
            {
                ((CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo).ComputeFever(Common.FeverNum((int)_effectValue));
            }
            else if (_type == ItemType.ICPLottery)
            {
                ((CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo).LotteryCoinCount++;
            }
        }

        private void startDash(bool _limitDash)
        {
            limitDash = _limitDash;
            RoleControl.m_pIns.m_bDash = true;
            dashSpeedBack = RoleControl.m_pIns.m_runSpeed;
            // For example, a speed of 10 becomes 20 while the dash lasts.
            RoleControl.m_pIns.m_runSpeed = dashSpeedBack * DASH_SPEED_FACTOR;
            RoleControl.m_pIns.ShowAcceEff();
            SoundController.m_pIns.PlaySoundByName("Sprint");
            if (limitDash)
            {
                MainPanelLogic.m_pIns.ShowLimitDash();
            }
        }

        /// <summary>
        /// _timeUp：效果时间到了自然结束（冲刺结束后给一段无敌，以免落在障碍上）
        /// </summary>
        private void endItem(int _module, bool _timeUp)
        {
            runningItemMap.Remove(_module);
            if (_module == ItemType.ICPDash)
            {
                RoleControl.m_pIns.m_bDash = false;
                RoleControl.m_pIns.m_runSpeed = dashSpeedBack;
                RoleControl.m_pIns.HideAcceEff();
                if (limitDash)
                {
                    MainPanelLogic.m_pIns.HideLimitDash();
                }
                // Only a dash that times out grants invincibility. A dash replaced by a new one,
                // or ended through EndAllItem, does not.
                if (_timeUp)
                {
                    RoleRunLogic.m_pIns.UseInvincibleState();
                }
            }
            else if (_module == ItemType.IPShield)
            {
                RoleRunLogic.m_pIns.BeInShield = false;
            }
            else if (_module == ItemType.ICPMagnet)
            {
                RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
            }
            else if (_module == ItemType.ICPJump)
            {
                RoleControl.m_pIns.RestoreJump();
            }
        }
    }
}
