using UnityEngine;

/// <summary>
/// One row of the leaderboard: rank icon, head, name and score; the player's own row is marked.
/// </summary>
public class RankItemInfo : MonoBehaviour
{
    public UISprite RankIcon;
    public UISprite HeadIcon;
    public UILabel NameTxt;
    public UILabel ScoreTxt;
    public GameObject SelfMark;

    public void InitItemDec(string _rankIconName, string _headIconName, string _name, int _score, bool _isSelf = false)
    {
        RankIcon.spriteName = _rankIconName;
        UpdateIcon(_headIconName);
        NameTxt.SetText(_name);
        SetScore(_score);
        SelfMark.SetActive(_isSelf);
    }

    /// <summary>
    /// The first three ranks (index 0 to 2) are medals drawn at full size; the numbers below them
    /// are drawn at two thirds.
    /// </summary>
    public void ResizeRankIcon(int _index)
    {
        RankIcon.MakePixelPerfect();
        RankIcon.transform.localScale = _index < 3 ? Vector3.one : Vector3.one * 2f / 3f;
    }

    /// <summary>
    /// A row that moved to index _index takes that rank's icon.
    /// </summary>
    public void UpdateRankIcon(string _rankIconName, int _index)
    {
        RankIcon.spriteName = _rankIconName;
        ResizeRankIcon(_index);
    }

    public void UpdateIcon(string _headIconName)
    {
        HeadIcon.spriteName = _headIconName;
    }

    public void SetScore(int _score)
    {
        ScoreTxt.SetText(_score);
    }
}
