using UnityEngine;

/// <summary>
/// Types a tutorial dialog's text into its label one character at a time; ShowTextAll shows the
/// rest at once.
/// </summary>
public class UIDialogShow : MonoBehaviour
{
    public static UIDialogShow m_pIns = null;

    // 每秒显示的字数
    public float CharsPerSecond = 20f;

    private string showStr = string.Empty;
    private UILabel showLabel;
    private float showTimer;

    public bool ShowOver { get; private set; }

    void Awake()
    {
        m_pIns = this;
        ShowOver = true;
    }

    /// <summary>
    /// Starts typing _str into _label from its first character.
    /// </summary>
    public void SetStr(string _str, UILabel _label)
    {
        showStr = _str;
        showLabel = _label;
        showTimer = 0f;
        showLabel.SetText(string.Empty);
        ShowOver = showStr.Length == 0;
    }

    public void ShowTextAll()
    {
        showLabel.SetText(showStr);
        ShowOver = true;
    }

    void Update()
    {
        if (ShowOver)
            return;
        showTimer += Time.deltaTime;
        int count = (int)(showTimer * CharsPerSecond);
        if (count >= showStr.Length)
        {
            ShowTextAll();
            return;
        }
        showLabel.SetText(showStr.Substring(0, count));
    }
}
