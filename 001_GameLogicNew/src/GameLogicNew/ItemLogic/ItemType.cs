using System.Reflection;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// 道具类型 ICP:跑道上拾取的道具(可升级) IB:开局道具 IP:跑酷中使用的道具
    /// The values stay below 1000, which RoleRunLogic.UseItem keeps for debug types; IB and IP
    /// use the numbers of the same names in ChipType.
    /// </summary>
    public class ItemType
    {
        public const int ICPMagnet = 1;
        public const int ICPDash = 2;
        public const int ICPJump = 3;
        public const int ICPPlane = 4;
        public const int ICPHealHP = 5;
        public const int ICPBoxFever = 6;
        public const int ICPLottery = 7;

        public const int IBDash = 100;
        public const int IBMoreHP = 101;
        public const int IBPlane = 102;

        public const int IPDash = 103;
        public const int IPHealHP = 104;
        public const int IPShield = 105;

        /// <summary>
        /// The field name of the type, or an empty string when no field has that value.
        /// </summary>
        public static string GetNameByType(int _type)
        {
            FieldInfo[] fieldInfos = typeof(ItemType).GetFields();
            for (int i = 0; i < fieldInfos.Length; i++)
            {
                if ((int)fieldInfos[i].GetValue(null) == _type)
                {
                    return fieldInfos[i].Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The value of the field with that name, or -1 when there is none.
        /// </summary>
        public static int GetTypeByName(string _name)
        {
            FieldInfo fieldInfo = typeof(ItemType).GetField(_name);
            return fieldInfo == null ? -1 : (int)fieldInfo.GetValue(null);
        }
    }
}
