using System.Collections.Generic;

/// <summary>
/// Named shuffle bags: each draw takes a random item out of the bag, and an empty bag is refilled
/// with all its items, so over one bag's worth of draws every item comes up as often as it was put in.
/// </summary>
public class ShuffleBagManager<T>
{
    private class ShuffleBag
    {
        public T[] Items;
        // Items[0 .. Remain-1] are still in the bag; the drawn ones sit after them.
        public int Remain;
    }

    private IDictionary<string, ShuffleBag> bagMap = new Dictionary<string, ShuffleBag>();

    /// <summary>
    /// Only the first call for a name makes the bag; later calls keep it and its draws so far.
    /// </summary>
    public void CreateShuffleBag(string _name, T[] _items)
    {
        if (!bagMap.ContainsKey(_name))
        {
            bagMap.Add(_name, new ShuffleBag { Items = (T[])_items.Clone(), Remain = _items.Length });
        }
    }

    public T GetShuffle(string _name)
    {
        ShuffleBag bag = bagMap[_name];
        if (bag.Remain <= 0)
        {
            bag.Remain = bag.Items.Length;
        }
        int index = UnityEngine.Random.Range(0, bag.Remain);
        bag.Remain--;
        T item = bag.Items[index];
        bag.Items[index] = bag.Items[bag.Remain];
        bag.Items[bag.Remain] = item;
        return item;
    }

    /// <summary>
    /// Puts every drawn item back; a name with no bag yet changes nothing.
    /// </summary>
    public void ForceShuffle(string _name)
    {
        ShuffleBag bag;
        if (bagMap.TryGetValue(_name, out bag))
        {
            bag.Remain = bag.Items.Length;
        }
    }
}
