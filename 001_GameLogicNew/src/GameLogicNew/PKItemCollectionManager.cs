/*
 * Tallies collected study items per item type in a dictionary of Int values. CollectItem adds to
 * an existing count or starts a new one. ToString lists the entries as "type = value" separated by
 * tabs, and Reset empties the map so the next turn starts from nothing.
 */
using System;
using System.Collections.Generic;

namespace GameLogicNew
{
    [Serializable]
    public class PKItemCollectionManager
    {
        public PKItemCollectionManager()
        {
            CollectionMap = new Dictionary<StudyItemType, Int>();
        }

        public IDictionary<StudyItemType, Int> CollectionMap { get; private set; }

        public void CollectItem(StudyItemType _itemType, int _count)
        {
            if (CollectionMap.ContainsKey(_itemType))
            {
                CollectionMap[_itemType] += _count;
            }
            else
            {
                CollectionMap.Add(_itemType, (Int)_count);
            }
        }

        public override string ToString()
        {
            string ret = string.Empty;
            foreach (var item in CollectionMap)
            {
                ret += string.Concat(item.Key.ToString(), " = ", item.Value, "\t\t");
            }
            return ret;
        }

        public void Reset()
        {
            CollectionMap.Clear();
        }
    }
}
