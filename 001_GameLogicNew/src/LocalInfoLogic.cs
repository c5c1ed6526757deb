using UnityEngine;

/// <summary>
/// The game's saved values. Each key of PlayerPrefs holds its value as text masked with the device
/// key (ExMethod.EncryptDES with Common's key chars), which is why GameRunningData hands the device id
/// to Common.SetKey before it loads the archive.
/// </summary>
public class LocalInfoLogic
{
    private static LocalInfoLogic _pIns = null;

    public static LocalInfoLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new LocalInfoLogic();
            }
            return _pIns;
        }
    }

    private LocalInfoLogic()
    {
    }

    /// <summary>
    /// A key never saved, or whose text is no number, gives _defaultValue.
    /// </summary>
    public int GetInt(string _key, int _defaultValue)
    {
        int value;
        return int.TryParse(GetString(_key, string.Empty), out value) ? value : _defaultValue;
    }

    public void SetInt(string _key, int _value)
    {
        SetString(_key, _value.ToString());
    }

    public string GetString(string _key, string _defaultValue)
    {
        string maskedValue = PlayerPrefs.GetString(_key, string.Empty);
        return maskedValue.Equals(string.Empty) ? _defaultValue : maskedValue.DecryptDES();
    }

    public void SetString(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value.EncryptDES());
    }

    public void DeleteKey(string _key)
    {
        PlayerPrefs.DeleteKey(_key);
    }
}
