/*
 * Runs the magic box feature through a static instance set in Awake. The config and running data
 * are created on first access. Every cost, effect value and description is read from the config
 * map at the running data's current level. Upgrade checks the level cap and the currency before
 * spending and raising the level. RandomMB rolls a box type, plays a sound and an effect, and
 * shows the view; ShowSetting shows the same view without rolling.
 */
using UnityEngine;

public class MagicBoxManager : MonoBehaviour 
{
	public static MagicBoxManager m_pIns = null;	
	private MagicBoxConfig _mbConfig;
	public MagicBoxConfig MBConfig
	{
		get
		{
			if(_mbConfig == null)
			{
				_mbConfig = new MagicBoxConfig();
			}
			return _mbConfig;
		}
		private set
		{
			_mbConfig = value;
		}
	}

	private MagicBoxRunningData _mbRunningData;
	public MagicBoxRunningData MBRunningData
	{
		get
		{
			if(_mbRunningData == null)
			{
				_mbRunningData = new MagicBoxRunningData();
			}
			return _mbRunningData;
		}
		private set
		{
			_mbRunningData = value;
		}
	}
	GameObject magicBoxEffect;

	public bool m_bPreAnswerRight;

	void Awake()
	{
		m_pIns = this;
	}

	public bool Upgrade(MagicBoxType _mbType)
	{
		// CommonCurLevel indexes the level map, so a level at the last entry (map count minus one)
		// is already the max level.
		if(MBRunningData.CommonCurLevel >= MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map.Count - 1)
		{
			MyDebug.LogError("Has Been Max Level!!");
			return false;
		}
		
		// UCArr at the current level is the upgrade price. It is checked before anything is spent,
		// so a shortfall leaves both the currency and the level unchanged.
		CurrencyTypeValuePair[] cnArr = MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[MBRunningData.CommonCurLevel].UCArr;
		if(!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(cnArr))
		{
			MyDebug.LogError("Currency Not Enough To Upgrade!!");
			return false;
		}

		GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(cnArr);
		MBRunningData.Upgrade();
		
		return true;
	}

	public void SetMagicBoxEffect(GameObject _magicBoxEffect)
	{
		magicBoxEffect = _magicBoxEffect;
	}

	// 消耗代币进行提前解答
	public void PreAnswerStart()
	{
		// The PPArr of the MBCoin entry at the current level is the purchase price, whichever box
		// is active.
		CurrencyTypeValuePair[] cnArr = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;

		//判断次数是否需要购买
		int times = LocalInfoLogic.m_pIns.GetInt("PreWarAnswerChance",3);

		// The stored count defaults to 3 when the key is missing. The price is charged only once
		// the count has reached zero, and the panel receives the price array in both branches.
		if( times <= 0){
			//需要购买
			if(!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(cnArr))
			{
				MyDebug.LogError("Currency Not Enough To Purchase!!");
				return;
			}
			GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(cnArr);
			
			//在战前答题界面，开始提前解答。
			PreWarAnswerPanelLogic.m_pInstance.OnEnter(cnArr);
		}else{

			//在战前答题界面，开始提前解答。
			PreWarAnswerPanelLogic.m_pInstance.OnEnter(cnArr);
		}
	}


	//随机一个魔法宝箱
	public void RandomMB()
	{
		CurrencyTypeValuePair[] cnArr = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;

		// 从索引1开始随机
		MagicBoxType mbType = (MagicBoxType)Random.Range(1,System.Enum.GetNames(typeof(MagicBoxType)).Length+1);
		// The type is stored as its int value, which ShowSetting later reads back through
		// CurActiveMB.
		MBRunningData.ActiveMBType((int)mbType);
		SoundController.m_pIns.PlaySoundByName("GetProp");
		GameObject boom = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MYSTERIOUSBOX);

		boom.transform.position = this.transform.position;
		// The burst effect is destroyed after one second. magicBoxEffect must already have been
		// set through SetMagicBoxEffect before this runs.
		Destroy(boom,1);
		magicBoxEffect.SetActive(true);
		MagicBoxView.m_pIns.Show(MBConfig.MBConfigInfo.Name,
		                         MBConfig.MBConfigInfo.Desc,
		                         GetDesc(mbType),
		                         cnArr);
	}

	public void ShowSetting()
	{
		CurrencyTypeValuePair[] cnArr = MBConfig.MBConfigInfo.MBConfigMap[MagicBoxType.MBCoin].Map[MBRunningData.CommonCurLevel].PPArr;

		string desc = string.Empty;
		// -1 means no box is active. The description then stays empty, which makes the view hide
		// its description root.
		if(MBRunningData.CurActiveMB != -1)
		{
			desc = GetDesc((MagicBoxType)MBRunningData.CurActiveMB);
		}

		MagicBoxView.m_pIns.Show(MBConfig.MBConfigInfo.Name,
		                         MBConfig.MBConfigInfo.Desc,
		                         desc,
		                         cnArr);
	}

	public void Invoke_RandomMB()
	{
		PreAnswerStart();//真正开启魔法宝箱
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Reset()
	{
		MBRunningData.Reset();

		if(magicBoxEffect != null)
		{
			magicBoxEffect.SetActive(false);
		}
	}

	public float GetEffectValue(MagicBoxType _mbType)
	{

		int level = MBRunningData.CommonCurLevel;
		// EV is stored in hundredths: an EV of 25 returns 0.25.
		return (float)MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[level].EV / 100;
	}

	public string GetDesc(MagicBoxType _mbType)
	{
		int level = MBRunningData.CommonCurLevel;
		// Each "X" in the configured text is replaced by the raw EV, so with an EV of 25 the text
		// "+X%" becomes "+25%".
		return MBConfig.MBConfigInfo.MBConfigMap[_mbType].Desc.Replace("X",
		MBConfig.MBConfigInfo.MBConfigMap[_mbType].Map[level].EV.ToString());
	}

	public string GetName(MagicBoxType _mbType)
	{
		return MBConfig.MBConfigInfo.MBConfigMap[_mbType].Name;
	}
}
