using UnityEngine;

/// <summary>
/// 路段信息: the size of one road section and where its turn area lies, all in road-local space
/// measured from the section's start.
/// </summary>
public class SectionInfo
{
    public SectionType m_type;

    public float m_length;

    public Vector3 m_turnPoint;      // 拐点
    public Vector3 m_turnMin;        // 拐弯区域起点
    public Vector3 m_turnMax;        // 拐弯区域终点
    public Vector3 m_leftTurnPos;    // 左转后下一条路的起点
    public Vector3 m_rightTurnPos;   // 右转后下一条路的起点

    /// <summary>
    /// A section with only a type has no size; SECTION_NONE marks a section that is not built.
    /// </summary>
    public SectionInfo(SectionType _type)
    {
        m_type = _type;
    }
}
