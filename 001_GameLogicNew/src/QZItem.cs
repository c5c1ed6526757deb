using UnityEngine;

/// <summary>
/// One row of the reward slot: shows one reward description.
/// </summary>
public class QZItem : MonoBehaviour
{
    public UILabel DecTxt;

    public void InitItemDec(string _desc)
    {
        DecTxt.SetText(_desc);
    }
}
