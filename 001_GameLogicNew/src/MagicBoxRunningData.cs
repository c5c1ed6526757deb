/// <summary>
/// 魔法宝箱运行数据: the level shared by every kind of box (saved under "MBCommonCurLevel",
/// starting at 0) and the box opened for the coming run (CurActiveMB, -1 for none).
/// </summary>
public class MagicBoxRunningData
{
    public MagicBoxRunningData()
    {
        CommonCurLevel = LocalInfoLogic.m_pIns.GetInt("MBCommonCurLevel", 0);
        CurActiveMB = -1;
    }

    public int CommonCurLevel { get; private set; }

    public int CurActiveMB { get; private set; }

    public void ActiveMBType(int _mbType)
    {
        CurActiveMB = _mbType;
    }

    public void Reset()
    {
        CurActiveMB = -1;
    }

    public void Upgrade()
    {
        CommonCurLevel++;
        LocalInfoLogic.m_pIns.SetInt("MBCommonCurLevel", CommonCurLevel);
    }
}
