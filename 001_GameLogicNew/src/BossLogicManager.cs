/*
 * Counts run distance toward the next boss and owns the single BossLogic it adds to itself in
 * Awake, reused for every boss. UpdateDistanceShow sends each distance step to the active boss's
 * run-away count, or to the appearance count when no boss is on the field. A dead or fleeing boss
 * blocks both counts until it reaches Dismiss. Boss mode stays off until Init runs for the run.
 */
using UnityEngine;

/// <summary>
/// Boss 模式：每跑 BossAppearDistance 米出来一个 Boss（DataIndex 为本局第几个），
/// 被打死或逃跑后重新计距离；PK 中关闭。自身节点是 Boss 的根节点，Boss 在主角前方跑
/// </summary>
public class BossLogicManager : MonoBehaviour
{
    public static BossLogicManager m_pIns = null;

    public float BossAppearDistance = 1500f;

    public GameObject BossModel;

    public GameObject SpotLightObj;

    private BossLogic bossLogic;

    private bool bossModelOpen;

    private float distanceCounter;

    public int DataIndex { get; private set; }

    /// <summary>
    /// 正在场上的 Boss，没有时为 null
    /// </summary>
    public BossLogic CurBossLogic { get; private set; }

    void Awake()
    {
        m_pIns = this;
        bossLogic = gameObject.AddComponent<BossLogic>();
    }

    /// <summary>
    /// 每局开始时打开 Boss 模式
    /// </summary>
    public void Init()
    {
        CloseBossModel();
        bossModelOpen = true;
        DataIndex = 0;
        distanceCounter = 0f;
        BossViewLogic.m_pIns.UpdateDistance(0f);
    }

    public void CloseBossModel()
    {
        bossModelOpen = false;
        // Dismiss runs even with no boss active, which clears any slow motion and hides the model.
        bossLogic.Dismiss();
        CurBossLogic = null;
    }

    public void BossSpotLightContrl(bool _on)
    {
        SpotLightObj.SetActive(_on);
    }

    public void UpdateDistanceShow(float _deltaDis)
    {
        if (!bossModelOpen)
        {
            return;
        }
        if (CurBossLogic != null)
        {
            if (CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear)
            {
                CurBossLogic.UpdateRunAway(_deltaDis);
                return;
            }
            // A dead or fleeing boss drops the step, so the time before it is dismissed does not
            // count toward the next one.
            if (CurBossLogic.BStatus != BossLogic.BossStatus.Dismiss)
            {
                return;
            }
            CurBossLogic = null;
        }

        distanceCounter += _deltaDis;
        BossViewLogic.m_pIns.UpdateDistance(distanceCounter / BossAppearDistance);
        // With 1500 the bar reaches 1 and the next boss appears; the count restarts at 0, so any
        // overshoot in that step is lost.
        if (distanceCounter >= BossAppearDistance)
        {
            distanceCounter = 0f;
            DataIndex++;
            CurBossLogic = bossLogic;
            // The first boss of a run gets level 1, the second level 2, and so on.
            CurBossLogic.Appear(DataIndex);
        }
    }
}
