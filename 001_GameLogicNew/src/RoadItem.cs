/*
 * Anything whose object lacks the player tag is ignored; on a player touch the item type goes to
 * the role, an effect and sound play, and the item is hidden rather than destroyed.
 */
using UnityEngine;

/// <summary>
/// 跑道上拾取的道具（PrefabInterface.m_Item 的一格）：玩家碰到时把它的道具类型
/// （GameLogicNew.ItemLogic.ItemType 的 ICP 值）交给 RoleLogic.AddItem，然后消失
/// </summary>
public class RoadItem : MonoBehaviour
{
    public int ItemType;

    void OnTriggerEnter(Collider _collider)
    {
        if (!_collider.gameObject.CompareTag(CommonStr.Instance.PlayerStr))
        {
            return;
        }
        RoleLogic.m_pIns.AddItem(ItemType);

        GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_ITEM, transform.position, Quaternion.identity);
        // The effect object removes itself one second later.
        Destroy(effect, 1f);
        SoundController.m_pIns.PlaySoundByName("GetProp");
        gameObject.SetActive(false);
    }
}
