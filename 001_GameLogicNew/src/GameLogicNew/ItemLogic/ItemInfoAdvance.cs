namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// One level of one item, as read from XML/Items: the item's name, description (an "X" in it
    /// stands for EffectValue), how many can be held (MaxCount, 0 for items that are not held),
    /// the effect value at this level, the price of one item and the price of the next level.
    /// </summary>
    public class ItemInfoAdvance
    {
        public ItemInfoAdvance(string _name, string _desc, string _maxCount,
            string _level, string _effectValue, string _purchaseStr, string _upgradeStr)
        {
            this.Name = _name;
            this.Desc = _desc;
            this.MaxCount = int.Parse(_maxCount);
            this.Level = int.Parse(_level);
            this.EffectValue = float.Parse(_effectValue, System.Globalization.CultureInfo.InvariantCulture);
            this.PurchaseNeed = _purchaseStr.Conver2CurrencyTypeValuePairArr();
            this.UpgradeNeed = _upgradeStr.Conver2CurrencyTypeValuePairArr();
        }

        public string Name { get; private set; }
        public string Desc { get; private set; }
        public int MaxCount { get; private set; }
        public int Level { get; private set; }
        public float EffectValue { get; private set; }
        public CurrencyTypeValuePair[] PurchaseNeed { get; private set; }
        public CurrencyTypeValuePair[] UpgradeNeed { get; private set; }
    }
}
