/*
 * Component holding one public flag, true by default, for other scripts to read.
 */
using UnityEngine;

public class RedeemGift : MonoBehaviour 
{
	public bool m_bFlag = true;
}
