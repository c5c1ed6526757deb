/*
 * Handles a collectable on the track. Any collider entering it is reported to listeners. The
 * player gets the configured coin or score bonus times itemValue, plus gems and collection
 * progress. The item then plays an effect and sound and is deactivated. While the magnet is
 * active, coins just ahead of the runner drift toward it each frame.
 */
using UnityEngine;

/// <summary>
/// 跑道上的学习物品（数字、水果、碎片、灯笼……）：碰到的物体由 TriggerEnterHandler 通知出去（亲子模式计数）；
/// 玩家碰到时按物品配置的加成加金币或分数（宝石加本局宝石），收集 ItemValue 个，然后消失；磁铁生效时金币被吸向玩家
/// </summary>
public class StudyItem : MonoBehaviour
{
    /// <summary>
    /// This event is static, so one subscriber hears every item of every type.
    /// </summary>
    public static event System.Action<StudyItemType, Collider> TriggerEnterHandler;

    public StudyItemType SIType;

    // 这一个物品算几个（宝箱怪掉落的物品按伤害给值）
    private int itemValue = 1;

    /// <summary>
    /// The value multiplies each bonus, the gem count and the collection count.
    /// </summary>
    public void SetItemValue(int _value)
    {
        itemValue = _value;
    }

    // 磁铁吸金币：前方这个距离内的金币飞向玩家
    private static readonly float SORB_DISTANCE = 15f;
    private static readonly float SORB_SPEED = 8f;

    void Update()
    {
        // Only coins move, and only while the magnet is active.
        if (SIType != StudyItemType.Coin || !RoleRunLogic.m_pIns.BeSorbCoin())
        {
            return;
        }
        Vector3 runner = RoleControl.m_pIns.transform.position;
        float ahead = transform.position.z - runner.z;
        // Only coins between 0 and 15 m ahead are pulled. Ones already passed stay put.
        if (ahead > 0f && ahead < SORB_DISTANCE)
        {
            // At 60 fps the factor is about 0.13, so each frame closes roughly an eighth of the
            // gap.
            transform.position = Vector3.Lerp(transform.position, runner, SORB_SPEED * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider _collider)
    {
        if (TriggerEnterHandler != null)
        {
            // This fires before the player check, so colliders of other objects are reported too.
            TriggerEnterHandler(SIType, _collider);
        }
        if (!_collider.gameObject.CompareTag(CommonStr.Instance.PlayerStr))
        {
            return;
        }

        // 与 PK 对手拾取时的加成相同：COIN_NUM 加金币，SCORE_NUM 加分
        BuffInfoBase4StudyItem buffInfo = SIInfoManager.m_pIns.GetStudyItemConfigInfo(SIType).BuffInfo;
        for (int i = 0; i < buffInfo.BuffLst.Count; i++)
        {
            // BuffValue is truncated before the multiplication: 2.5 with itemValue 3 gives 6, not
            // 7.
            int buffValue = (int)buffInfo.BuffLst[i].BuffValue * itemValue;
            if (buffInfo.BuffLst[i].BuffType4Item == BuffType.COIN_NUM)
            {
                RoleRunLogic.m_pIns.AddCoin(buffValue);
            }
            else
            {
                RoleRunLogic.m_pIns.UpdateScore(buffValue);
                MainPanelLogic.m_pIns.ScoreBuffAnim(buffValue);
            }
        }
        if (SIType == StudyItemType.Gem)
        {
            // Gems are counted on top of whatever bonuses the config gives.
            RoleRunLogic.m_pIns.AddGem(itemValue);
        }
        GameRunningData.m_pIns.CollectionManager.CollectItem(SIType, itemValue);

        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_FRUIT, transform.position, Quaternion.identity);
        // The pickup effect is destroyed one second after it appears.
        Destroy(effect, 1f);
        SoundController.m_pIns.PlaySoundByName("GetProp");
        // The item is deactivated rather than destroyed, so the object remains.
        gameObject.SetActive(false);
    }
}
