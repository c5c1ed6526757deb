/*
 * Shows one mail attachment: the shared icon table sets the sprite for the chip type and icon
 * mode, and the label shows "X" and the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttachIconItem : MonoBehaviour 
{
	public UISprite AttachIcon;
	public UILabel AttachCountTxt;

	public void Init(KeyValuePair<ChipType, int> _item,ATTACHICON_TYPE _type)
	{
        MailAwardIconTools.m_pIns.SetSprite(ref AttachIcon,_item.Key,_type);
		AttachCountTxt.SetText("X" + _item.Value);
	}

}
