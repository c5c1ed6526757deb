/*
 * Fills the magic box panel: title, description and one price slot per currency. It also switches
 * between the price group and the free-chance label, based on the locally stored chance count.
 * RefeshRemainChance updates that label after a chance is used.
 */
using System.Collections.Generic;
using UnityEngine;
public class MagicBoxView : MonoBehaviour 
{
	public static MagicBoxView m_pIns = null;
	public UILabel Title;
	public UILabel TitleDesc;
	public UILabel MagicBoxDesc;
	public GameObject Root;

	public List<UISprite> CurrencyIconLst;
	public List<UILabel> CurrencyValueLst;


	public UILabel RemainPreAnswerChance;
	public UILabel LastTimes;
	
	public GameObject CostParObj;
	public GameObject RemainChanceLab;




	void Awake()
	{
		m_pIns = this;
	}

	public void Show(string _title,string _titleDesc,string _mbDesc,CurrencyTypeValuePair[] _cnArr)
	{
		CostParObj.SetActive(false);
		RemainChanceLab.SetActive(false);
		Title.SetText(_title);
		TitleDesc.SetText(_titleDesc);

		if(_mbDesc.Equals(string.Empty))
		{
			Root.SetActive(false);
		}else{
			Root.SetActive(true);
		}
		MagicBoxDesc.SetText(_mbDesc);

		for(int i=0; i<_cnArr.Length; i++)
		{
			// Slots are indexed by the currency type's int value, so both lists need an entry at
			// every type that appears. A zero or negative price hides the icon and clears its
			// label.
			int curKey = (int)_cnArr[i].CurrencyType;
			if(_cnArr[i].CurrencyValue <= 0)
			{
				CurrencyIconLst[curKey].enabled = false;
				CurrencyValueLst[curKey].SetText(string.Empty);
			}else{
				CurrencyIconLst[curKey].enabled = true;
				CurrencyValueLst[curKey].SetText(_cnArr[i].CurrencyValue);
			}
		}


		//战前解析次数
		int times = LocalInfoLogic.m_pIns.GetInt("PreWarAnswerChance",3);
		if( times <= 0){
			RemainChanceLab.SetActive(false);
			CostParObj.SetActive(true);
		}else{
			CostParObj.SetActive(false);
			RemainChanceLab.SetActive(true);
			RemainPreAnswerChance.SetText("次数:    /3");
			LastTimes.SetText(times);
		}
	}

	public void RefeshRemainChance(int _chance){
		RemainPreAnswerChance.SetText("次数:    /3");
		LastTimes.SetText(_chance);

		// Only the zero case switches views; a positive count leaves the current groups as they
		// are.
		if (_chance <= 0) {
			RemainChanceLab.SetActive(false);
			CostParObj.SetActive(true);
		}
	}
}
