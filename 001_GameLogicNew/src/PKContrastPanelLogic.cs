/*
 * Compares the player's run with the current NPC's after a PK bout and drives the result screen.
 * InitShow picks the statistic for PKRunningLogic.ThemeID through map and decides the winner. It
 * records a win in the history, plays the result models, sounds and staggered fireworks, and shows
 * the replay cost after a loss. Invoke_Continue then moves to the next, lower turn in the tree
 * view or opens the give-up panel. Invoke_RestartThisTurn charges the replay cost and returns to
 * the character panel. playerWin and againCost carry InitShow's result to those handlers, so
 * InitShow must run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PKContrastPanelLogic : MonoBehaviour {
    public static PKContrastPanelLogic m_pIns = null;

    public GameObject AgainBtn;
    public UISprite AgainCostIcon;
    public UILabel AgainCostTxt;
    public ContrastItem PlayerItem;
    public ContrastItem NPCItem;

    public Animation PKContrastAnim1;

    bool playerWin;
    private CurrencyTypeValuePair againCost;
    /// <summary>
    /// Number of firework effects; it must not exceed the keys in EffectPositionMap, which holds
    /// positions 1 to 5.
    /// </summary>
    static int effectNumber = 5;

    /// <summary>
    /// For each theme ID, builds a (player value, NPC value) pair for the statistic that theme
    /// compares; it is built on the first InitShow.
    /// </summary>
    private IDictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>> map;
    private static IDictionary<int, Vector3> EffectPositionMap = new Dictionary<int, Vector3>() {
        { 1, new Vector3(0f, 248f, 0) },
        { 2, new Vector3(-146f, 189f, 0) },
        { 3, new Vector3(79f, 318f, 0) },
        { 4, new Vector3(-140f, 318f, 0) },
        { 5, new Vector3(180f, 150f, 0) },
    };
    /// <summary>
    /// Cumulative delay shared by the effect coroutines started in one showPKWinEffect call.
    /// </summary>
    float waitTime = 0f;


    void Awake() {
        m_pIns = this;
    }

    public void InitShow(PKEND_TYPE _endType) {
        if (map == null) {
            map = new Dictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>>() { 
                // 距离
                { 1, _npc => new KeyValuePair<int, int>((int)FinishPanelLogic.m_pIns.TotalDistance, (int)_npc.CurStatisticsInfo.Length) },
                // 金币
                { 2, _npc => new KeyValuePair<int, int>(FinishPanelLogic.m_pIns.TotalCoin, _npc.CurStatisticsInfo.Gold) },
                // 水果学问
                { 3, _npc => new KeyValuePair<int, int>(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap.GetCollectedFruitNum(), _npc.CurCollectionInfo.CollectionMap.GetCollectedFruitNum()) },
                // 数字学问
                { 4, _npc => new KeyValuePair<int, int>(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap.GetCollectedNumerNum(), _npc.CurCollectionInfo.CollectionMap.GetCollectedNumerNum()) },
                // 怪物击杀
                { 5, _npc => new KeyValuePair<int, int>(FinishPanelLogic.m_pIns.TotalMonster, _npc.CurStatisticsInfo.MonsterKill) },
            };
        }

        bool failKeepingInfo = false;
        PKCurNPC npc = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
        // ThemeID must be a key of map (1 to 5), otherwise the dictionary lookup throws.
        var kv = map[PKRunningLogic.m_pIns.ThemeID].Invoke(npc);
        int playerData = kv.Key;
        int npcData = kv.Value;

        // When death decides the bout, whoever did not die wins and the statistic is only
        // displayed; the last Init argument is true in this mode and false otherwise.
        if (PKLogic.m_pIns.DeathIsDefeat && (_endType == PKEND_TYPE.PlayerDeath || _endType == PKEND_TYPE.NPCDeath)) {
            playerWin = (_endType == PKEND_TYPE.NPCDeath);
            PlayerItem.Init(playerWin, playerData, GameRunningData.m_pIns.CurHeroType, failKeepingInfo, true);
            NPCItem.Init(!playerWin, npcData, (int)PKLogic.m_pIns.NPCType, failKeepingInfo, true);
        } else {
            // A tie on any theme other than distance falls back to distance and sets
            // failKeepingInfo; e.g. coins 30 vs 30 then compares distance 500 vs 620, and the NPC
            // wins.
            if (playerData == npcData && PKRunningLogic.m_pIns.ThemeID != 1) {
                // 数据相同时改为距离对比
                kv = map[1].Invoke(npc);
                failKeepingInfo = true;
                playerData = kv.Key;
                npcData = kv.Value;
            }
            // A remaining tie counts as a player win.
            playerWin = playerData >= npcData;
            PlayerItem.Init(playerWin, playerData, GameRunningData.m_pIns.CurHeroType, failKeepingInfo, false);
            NPCItem.Init(!playerWin, npcData, (int)PKLogic.m_pIns.NPCType, failKeepingInfo, false);
        }


        if (playerWin) {
            PKLogic.m_pIns.PKHistoryInfo.FinishPK(true);
        }
        int npcType = (int)PKLogic.m_pIns.NPCType;
        // Role and NPC types are 1-based here and are passed as 0-based indices. The winner's
        // index goes to PlaySound and the loser's to FailPlayAnim, along with a flag for both
        // sides using the same type.
        int roleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].RoleType;

        QinZiResultPanelLogic.m_pIns.QinZiShowModel(roleType - 1, npcType - 1);
        if (playerWin) {
            QinZiResultPanelLogic.m_pIns.PlaySound(true, roleType - 1, roleType == npcType);
            QinZiResultPanelLogic.m_pIns.FailPlayAnim(true, npcType - 1, roleType == npcType);
        } else {
            QinZiResultPanelLogic.m_pIns.PlaySound(false, npcType - 1, roleType == npcType);
            QinZiResultPanelLogic.m_pIns.FailPlayAnim(false, roleType - 1, roleType == npcType);
        }

        showPKWinEffect(playerWin);

        AgainBtn.SetActive(!playerWin);
        // Replay is offered only after a loss; againCost is fetched here and later charged by
        // Invoke_RestartThisTurn.
        if (!playerWin) {
            againCost = PKLogic.m_pIns.GetReplayCostFee(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID);
            string iconName = IconTool.GetIconName(againCost.CurrencyType);
            AgainCostIcon.spriteName = iconName;
            AgainCostTxt.SetText(againCost.CurrencyValue.ToString());
        }
        PKContrastAnim1.Play();
    }

    public void Invoke_Continue() {
        QinZiResultPanelLogic.m_pIns.ResetPoss();
        if (playerWin) {
            // Turns count down toward 1, the last bout, so a win lowers TurnID by one. A value of
            // 0 means the final was won, which skips PKGameSet and is passed to the tree view as
            // its flag.
            PKRunningLogic.m_pIns.TurnID--;
            PKLogic.m_pIns.NPCReset(true);

            if (PKRunningLogic.m_pIns.TurnID >= 1) {
                RoleControl.m_pIns.PKGameSet();
            }

            UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL, "PKTreeViewPanel");
            PKTreeViewPanelLogic.m_pIns.Init(PKRunningLogic.m_pIns.TurnID == 0);
            UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
            SoundController.m_pIns.PlaySoundByName("Button");
        } else {
            // After a loss, the give-up panel receives this turn's lose award, this turn's win
            // award and turn 1's win award, in that order.
            string[] _beLoseAwards_ = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID, false);
            string[] _winAwards = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID, true);
            string[] _winAwards_ = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, 1, true);

            UILogic.m_pIns.RegistPanel(PANEL_NAME.PKLOSEORGIVEUPPANEL, "PKLoseOrGiveUpPanel");
            PKLoseOrGiveUpPanelLogic.m_pIns.InitShow(true, _beLoseAwards_, _winAwards, _winAwards_);
            UILogic.m_pIns.BringIn(PANEL_NAME.PKLOSEORGIVEUPPANEL);
        }
    }

    public void Invoke_RestartThisTurn() {
        // Without enough currency it only logs and plays the button sound, leaving the turn and
        // the currency unchanged.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(againCost)) {
            MyDebug.LogError("Currency Not Enough To Pay Play Again");
            SoundController.m_pIns.PlaySoundByName("Button");
            return;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(againCost);

        SoundController.m_pIns.PlaySoundByName("GetProp");
        QinZiResultPanelLogic.m_pIns.ResetPoss();
        PKLogic.m_pIns.NPCReset(true);

        PKTreeViewPanelLogic.m_pIns.Init(false);
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
    }

    private void showPKWinEffect(bool _isUp) {
        // StartCoroutine runs each coroutine up to its first yield at once, so the i-th one adds
        // 0.8 to waitTime and waits i*0.8 s: effects fire at 0.8, 1.6, 2.4, 3.2 and 4.0 s.
        // Resetting after the fifth start prepares the next call without changing waits already
        // created.
        for (int i = 1; i <= effectNumber; i++) {
            StartCoroutine(createPKWinEffect(EffectPositionMap.GetValueByKey(i), _isUp));

            if (i == effectNumber) {
                waitTime = 0;
            }
        }
    }

    IEnumerator createPKWinEffect(Vector3 _pos, bool _isUp) {
        waitTime += 0.8f;
        yield return new WaitForSeconds(waitTime);
        GameObject eff = null;
        eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);

        eff.transform.parent = this.transform;
        // On a win, effects sit at their EffectPositionMap offsets; on a loss, they are shifted
        // 335 units down.
        if (_isUp) {
            eff.transform.localPosition = this.transform.localPosition + _pos;
        } else {
            eff.transform.localPosition = this.transform.localPosition + _pos + new Vector3(0f, -335f, 0f);
        }

        SoundController.m_pIns.PlaySoundByName("FireWork");
        // Each effect is destroyed 1.5 s after it appears.
        GameObject.Destroy(eff, 1.5f);
    }

    IEnumerator EffectWait() {
        yield return new WaitForSeconds(0.8f);
    }
}
