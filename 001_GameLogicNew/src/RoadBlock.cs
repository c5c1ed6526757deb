/// <summary>
/// 道路上的板块点: a trigger across the road at m_Depth (road-local z), such as the entry to the
/// next scene; the tutorial also warns of it before the runner gets there.
/// </summary>
public class RoadBlock
{
    public BlockID m_ID;
    public float m_Depth;

    public RoadBlock(BlockID _id, float _depth)
    {
        m_ID = _id;
        m_Depth = _depth;
    }
}
