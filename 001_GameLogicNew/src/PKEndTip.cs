/*
 * Shows the PK result and decides win or loss for themed races. When the NPC's health runs out,
 * the player wins outright. In theme 1, whoever reaches the end first decides. In other themes, a
 * lazily built table maps the ThemeID to a player-versus-NPC count, and the counts are compared,
 * with ties going to whoever finished first. changePopShow then lowers the music, plays the win or
 * lose sound and picture, and fires three timed fireworks on a win.
 */
using UnityEngine;
using System.Collections.Generic;

public class PKEndTip : MonoBehaviour
{
    [SerializeField]
    private TweenScale gameOverTween;
    // 根据关卡即将显示的TEXT
    [SerializeField]
    private UILabel gameOverDesc;
    // 根据NPC3D模型的图片
    [SerializeField]
    private GameObject playerWin;
    [SerializeField]
    private GameObject playerDef;

    /// <summary>
    /// Built on first use. Each entry returns the player's count as Key and the NPC's count as
    /// Value for one ThemeID.
    /// </summary>
    private IDictionary<int, System.Func<PKCurNPC, KeyValuePair<int, int>>> map;
    /// <summary>
    /// Noun phrase inserted into the result text for themes 2 to 5; theme 1 has no entry because it
    /// is decided before any lookup.
    /// </summary>
    private IDictionary<int, string> descMap = new Dictionary<int, string>()
    {
        {2, "拾取的金币"},
        {3, "拾取的水果"},
        {4, "拾取的数字"},
        {5, "击飞的动物"},
    };

    /// <summary> 特效 </summary>
    private GameObject eff;

    /// <summary>
    /// Music volume drops to 0.25 on every result. A win fires the effect now and again at 1 and 2
    /// seconds.
    /// </summary>
    private void changePopShow(bool _win)
    {
        GameRunningData.m_pIns.UpdateMusicVolume(0.25f);

        if (_win == true)
        {
            SoundController.m_pIns.PlaySoundByName("PK_Win");
            playerWin.SetActive(true);
            playerDef.SetActive(false);
            playSpecialEffect();
            // Invoke looks the method up by name, so renaming playSpecialEffect silently stops
            // these two delayed calls.
            Invoke("playSpecialEffect", 1);
            Invoke("playSpecialEffect", 2);
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("PK_Lose");
            playerWin.SetActive(false);
            playerDef.SetActive(true);
        }
    }

    /// <summary>
    /// Keeps at most one burst alive. Any previous effect is destroyed before a new one is created,
    /// and each burst destroys itself after 0.8 seconds, before the next one a second later.
    /// </summary>
    private void playSpecialEffect()
    {
        if (eff != null)
            GameObject.Destroy(eff);

        eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
        eff.transform.parent = gameOverDesc.transform;
        // The effect is parented to the description label and placed 258 units above it.
        eff.transform.localPosition = new Vector3(0, 258, -2);
        SoundController.m_pIns.PlaySoundByName("FireWork");
        GameObject.Destroy(eff, 0.8f);
    }

    public void ShowPKGameOver(PKEND_TYPE _type)
    {
        if (_type == PKEND_TYPE.NPCDeath)
        {
            gameOverDesc.SetText("对手的血量已经降为0，\n无法继续比赛");

			changePopShow(true);
        }
        else
        {
			// Theme 1 never consults counts; only which side reached the end matters.
			if (PKRunningLogic.m_pIns.ThemeID == 1)
			{
				if( _type == PKEND_TYPE.PlayerReachEnd)
				{
					gameOverDesc.SetText ("你已经到达终点了！");
					changePopShow(true);
				}else if (_type == PKEND_TYPE.NPCReachEnd)
				{
					gameOverDesc.SetText("对方已经到达终点了！\nΣ( ° △ °|||)︴");
					changePopShow(false);
				}
			}
			else
			{
				if (map == null)
				{
					map = new Dictionary<int, System.Func<PKCurNPC, KeyValuePair<int, int>>>()
					{
						{1, (_npc) => { return new KeyValuePair<int, int>((int)FinishPanelLogic.m_pIns.TotalDistance, (int)_npc.CurStatisticsInfo.Length); }},
                        {2, (_npc) => { return new KeyValuePair<int, int>(FinishPanelLogic.m_pIns.TotalCoin, (int)_npc.CurStatisticsInfo.Gold); }},
						{3, (_npc) => { return new KeyValuePair<int, int>(
                                StudyItemTool.GetCollectedFruitNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap),
                                StudyItemTool.GetCollectedFruitNum(_npc.CurCollectionInfo.CollectionMap)); }},
						{4, (_npc) => { return new KeyValuePair<int, int>(
                                StudyItemTool.GetCollectedNumerNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap),
                                StudyItemTool.GetCollectedNumerNum(_npc.CurCollectionInfo.CollectionMap)); }},
						{5, (_npc) => { return new KeyValuePair<int, int>(FinishPanelLogic.m_pIns.TotalMonster, (int)_npc.CurStatisticsInfo.MonsterKill); }},
					};
				}
			
				// Uses the NPC for the current NPCType, so PKLogic must hold an entry for it.
				var npc = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];

                // Reads both counts for the current theme. For example, in theme 2 (coins) the
                // player's TotalCoin is compared with the NPC's gathered gold.
                var kvPair = map[PKRunningLogic.m_pIns.ThemeID].Invoke(npc);

                int playerNum = kvPair.Key,
                    npcNum = kvPair.Value;

                var typeName = descMap[PKRunningLogic.m_pIns.ThemeID];

                if (_type == PKEND_TYPE.PlayerReachEnd)
                {
                    // If the player finishes with counts equal, the player wins; more wins, fewer
                    // loses. With 30 coins against 40, reaching the end first still loses.
                    if (playerNum == npcNum)
                    {
                        gameOverDesc.SetText("虽然对手" + typeName + "和你一样，\n但是你先到达终点，所以你赢了！");
                        changePopShow(true);
                    }
                    else if (playerNum > npcNum)
                    {
                        gameOverDesc.SetText("你已经到达终点了！\n而且你" + typeName + "比对手多！");
                        changePopShow(true);
                    }
                    else
                    {
                        gameOverDesc.SetText("你已经到达终点了！\n但是你" + typeName + "比对手少！");
                        changePopShow(false);
                    }
                }
                else if (_type == PKEND_TYPE.NPCReachEnd)
                {
                    // When the NPC finishes first, a tie is a loss. The player still wins by
                    // holding the higher count.
                    if (playerNum == npcNum)
                    {
                        gameOverDesc.SetText("虽然你" + typeName + "和对手一样，\n但是对手先到达终点，所以你输了！");
                        changePopShow(false);
                    }
                    else if (playerNum > npcNum)
                    {
                        gameOverDesc.SetText("对手已经到达终点了！\n但是对手" + typeName + "比你少！");
                        changePopShow(true);
                    }
                    else
                    {
                        gameOverDesc.SetText("对手已经到达终点了！\n而且对手" + typeName + "比你多！");
                        changePopShow(false);
                    }
                }
			}
        }

        gameObject.SetActive(true);
        gameOverTween.PlayForward();
    }

    /// <summary>
    /// OK returns through MainPanelLogic.Invoke_ResurrectNoReturn before hiding; the tween is not
    /// rewound here.
    /// </summary>
    public void Invoke_PKGameOverOK()
    {
        // 1. 关闭窗口(这种逻辑重复走多次,是否已经很完美地写了,这块的耦合性不能成为技术达人的衡量标准,项目在急需)
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
        gameObject.SetActive(false);
    }
}
