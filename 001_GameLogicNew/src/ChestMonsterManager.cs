/// <summary>
/// 宝箱怪物数据管理器
/// </summary>
public class ChestMonsterManager
{
    /// <summary>
    /// Created on the first read of the ChestMonsterConfig property; every later read returns that
    /// same instance.
    /// </summary>
    private ChestMonsterConfig chestMonsterConfig;
    public ChestMonsterConfig ChestMonsterConfig
    {
        get
        {
            if (this.chestMonsterConfig == null)
            {
                this.chestMonsterConfig = new ChestMonsterConfig();
            }
            return this.chestMonsterConfig;
        }
    }
}
