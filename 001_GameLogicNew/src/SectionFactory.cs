using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 路段工厂: gives the section info for each section type. Every section ends in a turn area, so
/// whichever section closes a road carries that road's turn; the ground flips instead of the
/// runner turning, so the next road starts straight ahead at the section's end.
/// </summary>
public class SectionFactory
{
    private static SectionFactory m_Singleton = null;

    public static SectionFactory GetSingleton()
    {
        if (m_Singleton == null)
        {
            m_Singleton = new SectionFactory();
        }
        return m_Singleton;
    }

    private static readonly float SECTION_LENGTH = 40f;      // 地面路段长度
    private static readonly float PLANE_LENGTH = 100f;       // 草地和云
    private static readonly float TURN_AREA_LENGTH = 10f;    // 拐弯区域长度

    private readonly IDictionary<SectionType, SectionInfo> m_SectionMap = new Dictionary<SectionType, SectionInfo>();

    private SectionFactory()
    {
        foreach (SectionType type in System.Enum.GetValues(typeof(SectionType)))
        {
            if (type == SectionType.SECTION_NONE || m_SectionMap.ContainsKey(type))
            {
                continue;
            }
            float length = type == SectionType.SECTION_PLANE ? PLANE_LENGTH : SECTION_LENGTH;
            SectionInfo info = new SectionInfo(type);
            info.m_length = length;
            info.m_turnMin = new Vector3(0f, 0f, length - TURN_AREA_LENGTH);
            info.m_turnMax = new Vector3(0f, 0f, length);
            info.m_turnPoint = new Vector3(0f, 0f, length - TURN_AREA_LENGTH * 0.5f);
            info.m_leftTurnPos = new Vector3(0f, 0f, length);
            info.m_rightTurnPos = new Vector3(0f, 0f, length);
            m_SectionMap.Add(type, info);
        }
    }

    /// <summary>
    /// Infos are shared and read only; an unknown type gives a SECTION_NONE info, which roads skip.
    /// </summary>
    public SectionInfo GetSectionInfo(SectionType _type)
    {
        SectionInfo info;
        if (m_SectionMap.TryGetValue(_type, out info))
        {
            return info;
        }
        return new SectionInfo(SectionType.SECTION_NONE);
    }
}
