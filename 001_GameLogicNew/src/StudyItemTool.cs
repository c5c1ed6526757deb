/*
 * Sorts study item types into numbers and fruit by whether they fall in a continuous range of the
 * enum, and picks random ones of either kind. The same range checks decide which entries of a
 * collection map each sum counts.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 学习物品工具: numbers are ONE..TEN, fruit APPLE_GOLDEN..WATERMELON_HALF (see StudyItemType).
/// </summary>
public static class StudyItemTool
{
    public static bool IsNumer(StudyItemType _type)
    {
        return _type >= StudyItemType.ONE && _type <= StudyItemType.TEN;
    }

    public static bool IsFruit(StudyItemType _type)
    {
        return _type >= StudyItemType.APPLE_GOLDEN && _type <= StudyItemType.WATERMELON_HALF;
    }

    public static StudyItemType RndOneNumer()
    {
        // The int overload of Random.Range leaves out its upper bound, so the + 1 lets TEN be
        // picked as well.
        return (StudyItemType)UnityEngine.Random.Range((int)StudyItemType.ONE, (int)StudyItemType.TEN + 1);
    }

    public static StudyItemType RndOneFruit()
    {
        List<StudyItemType> fruitLst = new List<StudyItemType>();
        foreach (StudyItemType itemType in Enum.GetValues(typeof(StudyItemType)))
        {
            if (IsFruit(itemType))
            {
                fruitLst.Add(itemType);
            }
        }
        // The list holds at least APPLE_GOLDEN and WATERMELON_HALF, so it is never empty and each
        // listed value has the same chance.
        return fruitLst[UnityEngine.Random.Range(0, fruitLst.Count)];
    }

    /// <summary>
    /// Adds up the values of fruit keys only; an empty map gives 0. For example, {APPLE_GOLDEN: 2,
    /// ONE: 5} gives 2 here and 5 from GetCollectedNumerNum.
    /// </summary>
    public static int GetCollectedFruitNum(this IDictionary<StudyItemType, Int> _collectionMap)
    {
        int sum = 0;
        foreach (var item in _collectionMap)
        {
            if (IsFruit(item.Key))
            {
                sum += (int)item.Value;
            }
        }
        return sum;
    }

    public static int GetCollectedNumerNum(this IDictionary<StudyItemType, Int> _collectionMap)
    {
        int sum = 0;
        foreach (var item in _collectionMap)
        {
            if (IsNumer(item.Key))
            {
                sum += (int)item.Value;
            }
        }
        return sum;
    }
}
