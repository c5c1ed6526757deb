using System.Collections.Generic;

/// <summary>
/// 技能配置: one skill's description (an "X" in it stands for the effect value) and its effect
/// value at each hero level, read from a comma-separated list whose first value is level 1.
/// </summary>
public class SkillUnit
{
    public SkillUnit(string _typeName, string _desc, string _evStr)
    {
        this.Type = _typeName.Convert2EnumType<SkillType>();
        this.SkillDesc = _desc;
        LevelEVMap = new Dictionary<int, float>();
        string[] evArr = _evStr.Split(',');
        for (int i = 0; i < evArr.Length; i++)
        {
            LevelEVMap.Add(i + 1, float.Parse(evArr[i], System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    public SkillType Type { get; private set; }

    public string SkillDesc { get; private set; }

    public IDictionary<int, float> LevelEVMap { get; private set; }
}
