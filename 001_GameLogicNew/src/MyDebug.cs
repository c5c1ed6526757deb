using UnityEngine;

/// <summary>
/// The game's own log, written only while the test switch is on (the native config's "MyDebug" flag,
/// see ServerPostLogic.ReadNativeConfig).
/// </summary>
public static class MyDebug
{
    public static bool m_bStartTest = false;

    public static void Log(object _message)
    {
        if (m_bStartTest)
        {
            Debug.Log(_message);
        }
    }

    public static void LogError(object _message)
    {
        if (m_bStartTest)
        {
            Debug.LogError(_message);
        }
    }
}
