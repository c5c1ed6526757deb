/*
 * Pairs a currency type with an amount and reports every change of that amount. Each assignment to
 * CurrencyValue, including those in the constructors, invokes OnCurrencyNumChange and then
 * OnCurrencyNumChangeEvent with the new value. UseCurrency and AddCurrency change the amount and
 * then store it through LocalInfoLogic under the currency type's name. Gold and Gem fix the type.
 */
using System.Collections.Generic;

/// <summary>
/// Class for Currency Type. 
/// </summary>
public class CurrencyTypeValuePair
{
    public CURRENCY_TYPE CurrencyType { get; private set; }
    private Int currencyValue;
    public Int CurrencyValue
    {
        get{return currencyValue;}
        private set 
        {
            currencyValue = value;
            OnCurrencyNumChange((int)value);
            if (OnCurrencyNumChangeEvent != null)
            {
                OnCurrencyNumChangeEvent((int)value);
            }
        }
    }
    public event System.Action<int> OnCurrencyNumChangeEvent;
    /// <summary>
    /// Starts as an empty delegate, so the setter can invoke it without a null check, even from
    /// inside a constructor.
    /// </summary>
    public System.Action<int> OnCurrencyNumChange = delegate(int _currencyValue) { };

    public CurrencyTypeValuePair(CURRENCY_TYPE _currencyType, int _currencyValue)
    {
        this.CurrencyType = _currencyType;
        this.CurrencyValue = _currencyValue;
    }
    public CurrencyTypeValuePair(string _currencyTypeStr, string _currencyValueStr)
    {
        this.CurrencyType = ExMethod.Convert2EnumType<CURRENCY_TYPE>(_currencyTypeStr);
        this.CurrencyValue = int.Parse(_currencyValueStr);
    }
    public CurrencyTypeValuePair(string _keyValuePairStr)
    {
        // Expects the type and the amount separated by a colon; text without a colon throws
        // IndexOutOfRangeException on keyValuePair[1].
        string[] keyValuePair = _keyValuePairStr.Split(':');
        this.CurrencyType = ExMethod.Convert2EnumType<CURRENCY_TYPE>(keyValuePair[0]);
        this.CurrencyValue = int.Parse(keyValuePair[1]);
    }

    public virtual bool UseCurrency(int _delta)
    {
        // When the balance is below the amount, nothing changes, nothing is stored and false is
        // returned.
        if (CurrencyValue >= _delta) 
        {
            this.CurrencyValue -= _delta;
            LocalInfoLogic.m_pIns.SetInt(CurrencyType.ToString(), CurrencyValue);
        
            return true;
        }
        return false;
    }
    public virtual bool AddCurrency(int _delta)
    {
        int result = CurrencyValue + _delta;
        if (result <= int.MaxValue) 
        {
            this.CurrencyValue = result;
            LocalInfoLogic.m_pIns.SetInt(CurrencyType.ToString(), CurrencyValue);
        
            return true;
        }
        return false;
    }
    public static CurrencyTypeValuePair[] GetCurrencyNeed4Purchase(CurrencyTypeValuePair[] _cn41, int _itemNum)
    {
        List<CurrencyTypeValuePair> result = new List<CurrencyTypeValuePair>();
        CurrencyTypeValuePair item = null;
        for (int i = 0; i < _cn41.Length; i++)
        {
            item = _cn41[i];
            // Builds new pairs, so the unit prices keep their values: a price of 50 GEM for 3
            // items gives a pair of 150 GEM.
            CurrencyTypeValuePair pair = new CurrencyTypeValuePair(item.CurrencyType, (int)item.CurrencyValue * _itemNum);
            result.Add(pair);
        }
        return result.ToArray();
    }
}
public class Gold : CurrencyTypeValuePair
{
    public Gold(int _currencyValue) : base(CURRENCY_TYPE.GOLD, _currencyValue) { }
}
public class Gem : CurrencyTypeValuePair
{
    public Gem(int _currencyValue) : base(CURRENCY_TYPE.GEM, _currencyValue) { }
}
