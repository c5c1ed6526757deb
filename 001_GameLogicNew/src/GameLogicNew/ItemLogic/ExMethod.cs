using System.Collections.Generic;
using System.Linq;

namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// Key extensions on int-keyed maps (PK history turns, boss level map); the map must not be empty.
    /// </summary>
    public static class ExMethod
    {
        public static int GetMinKey<T>(this IDictionary<int, T> _dic)
        {
            return _dic.Keys.Min();
        }

        public static int GetMaxKey<T>(this IDictionary<int, T> _dic)
        {
            return _dic.Keys.Max();
        }
    }
}
