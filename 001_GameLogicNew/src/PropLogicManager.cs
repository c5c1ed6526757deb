/*
 * Applies slot-machine props for one run. Update catches the frame when CameraFocus.GameStartTruly
 * turns on. startRun then moves each prop's won flag into BeInUse, dashes if boost is on, and
 * doubles gold and kills through statistics handlers, which are bound only once.
 */
using UnityEngine;

/// <summary>
/// 老虎机赢得的道具，在下一局开始时生效一局：向前冲刺、金币翻倍、打怪数（灵魂）翻倍
/// </summary>
public class PropLogicManager : MonoBehaviour
{
    public static PropLogicManager m_pIns = null;

    public PropBase PropBoostAhead = new PropBase();

    public PropBase PropDoubleCoin = new PropBase();

    public PropBase PropDoubleSoul = new PropBase();

    private bool beInRun;

    private bool bindStatistics;

    private int lastGold;

    private int lastMonsterKill;

    void Awake()
    {
        m_pIns = this;
    }

    void Update()
    {
        // Only the false-to-true change starts a run, so props are consumed once per run.
        if (CameraFocus.GameStartTruly && !beInRun)
        {
            startRun();
        }
        beInRun = CameraFocus.GameStartTruly;
    }

    private void startRun()
    {
        useFlag(PropBoostAhead);
        useFlag(PropDoubleCoin);
        useFlag(PropDoubleSoul);
        if (PropBoostAhead.BeInUse)
        {
            RoleRunLogic.m_pIns.AddItem(GameLogicNew.ItemLogic.ItemType.ICPDash);
        }

        CurStatistics curStatistics = (CurStatistics)RoleRunLogic.m_pIns.CurStatisticsInfo;
        lastGold = curStatistics.Gold;
        lastMonsterKill = curStatistics.MonsterKill;
        if (!bindStatistics)
        {
            // The flag keeps later runs from adding the handlers again; the handlers keep using
            // the statistics object captured here.
            bindStatistics = true;
            // 跑酷中（主界面）新得的金币、打怪数再加一倍；结算时的改动不算
            curStatistics.OnGoldChangeEvent += (int _gold) =>
            {
                int delta = doubleDelta(PropDoubleCoin, lastGold, _gold);
                // lastGold moves past the doubled value before Gold rises. If that rise raises
                // this event again, it sees no growth, so nothing is doubled twice. Example: last
                // 100, gold 110, delta 10, last 120, then Gold becomes 120.
                lastGold = _gold + delta;
                if (delta > 0)
                {
                    curStatistics.Gold += delta;
                }
            };
            curStatistics.OnMonsterKillChangeEvent += (int _monsterKill) =>
            {
                int delta = doubleDelta(PropDoubleSoul, lastMonsterKill, _monsterKill);
                lastMonsterKill = _monsterKill + delta;
                if (delta > 0)
                {
                    curStatistics.MonsterKill += delta;
                }
            };
        }
    }

    private static void useFlag(PropBase _prop)
    {
        // A won flag lasts exactly one run, because it is cleared as soon as it is taken.
        _prop.BeInUse = _prop.BuffPropItemFlagBySlot;
        _prop.BuffPropItemFlagBySlot = false;
    }

    private static int doubleDelta(PropBase _prop, int _last, int _cur)
    {
        // Only growth counts: spending, or any change off the main panel, returns 0 but still
        // resyncs the last value.
        if (_prop.BeInUse && _cur > _last && UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            return _cur - _last;
        }
        return 0;
    }
}
