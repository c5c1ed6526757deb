using UnityEngine;

public class IAPPopLogic : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
            // Logs the price entry for PayType.Item9 once when this popup starts.
            Debug.LogError("dsdsds:"+ PayManager.m_pIns.ShopItemMap.GetValueByKey(PayType.Item9));
	}
}
