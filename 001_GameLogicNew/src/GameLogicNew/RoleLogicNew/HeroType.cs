using System.Reflection;

namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// Hero ids, numbered from 1 in the order of WeaponType and of Hero's sound table. Every public
    /// field is one hero: GameRunningData finds the heroes by reading them with reflection, and the
    /// config files name a hero by its field's name.
    /// </summary>
    public class HeroType
    {
        public const int BHSon = 1;
        public const int BHFather = 2;
        public const int BHMother = 3;
        public const int Sugar = 4;
        public const int XiaoMing = 5;
        public const int MeiXian = 6;
        public const int IronFaceMan = 7;
        public const int Panada = 8;

        /// <summary>
        /// null when no hero has this id.
        /// </summary>
        public static string GetNameByType(int _heroType)
        {
            FieldInfo[] fieldInfos = typeof(HeroType).GetFields();
            for (int i = 0; i < fieldInfos.Length; i++)
            {
                if ((int)fieldInfos[i].GetValue(null) == _heroType)
                {
                    return fieldInfos[i].Name;
                }
            }
            return null;
        }

        public static int GetTypeByName(string _heroName)
        {
            return (int)typeof(HeroType).GetField(_heroName).GetValue(null);
        }

        /// <summary>
        /// The hero a chip or a set of clothes belongs to; -1 for any other type.
        /// </summary>
        public static int GetRoleTypeByChipType(ChipType _chipType)
        {
            switch (_chipType)
            {
                case ChipType.MotherChip:
                case ChipType.MotherCloth:
                    return BHMother;
                case ChipType.FatherChip:
                    return BHFather;
                case ChipType.XiaoMingChip:
                case ChipType.XiaoMingCloth:
                    return XiaoMing;
                case ChipType.SugarChip:
                case ChipType.SuagrCloth:
                    return Sugar;
                case ChipType.MeiXianChip:
                    return MeiXian;
                case ChipType.PanadaChip:
                case ChipType.PandaCloth:
                    return Panada;
                case ChipType.SonCloth:
                    return BHSon;
                default:
                    return -1;
            }
        }
    }
}
