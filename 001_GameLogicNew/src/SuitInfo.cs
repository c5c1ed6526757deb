/*
 * Holds one suit's config row. The string constructor parses attribute text. The role name is
 * turned into a role number, and the suit number, lantern need and part count go through
 * int.Parse, which throws FormatException on empty or non-numeric text. The currency text is
 * converted to currency pairs. The setters are not public, so outside subclasses the values stay
 * as built.
 */
using UnityEngine;

public class SuitInfo
{
    public SuitInfo(int _roleType, string _name, int _suitNumber, string _getCond, int _lanternNeed, CurrencyTypeValuePair[] _candyNeed, string _specialEff, int _model)
    {
        RoleType = _roleType;
        Name = _name;
        SuitNumber = _suitNumber;
        GetCondition = _getCond;
        LanternNeed = _lanternNeed;
        CurrencyNeed = _candyNeed;
        SpecialEffStr = _specialEff;
        ModelNum = _model;
    }
    public SuitInfo(string _roleType, string _name, string _suitNumber, string _getCond, string _lanternNeed, string _candyNeed, string _specialEff,string _model)
    {
        RoleType = GameLogicNew.RoleLogicNew.HeroType.GetTypeByName(_roleType);
        Name = _name;
        SuitNumber = int.Parse(_suitNumber);
        GetCondition = _getCond;
        LanternNeed = int.Parse(_lanternNeed);
        CurrencyNeed = ExMethod.Conver2CurrencyTypeValuePairArr(_candyNeed);
        SpecialEffStr = _specialEff;
        ModelNum = int.Parse(_model);
    }
    public int RoleType { get; protected set; }
    public string Name { get; protected set; }
    public int SuitNumber { get; protected set; }
    public string GetCondition { get; protected set; }
    public int LanternNeed { get; protected set; }
    public CurrencyTypeValuePair[] CurrencyNeed { get; protected set; }
    public string SpecialEffStr { get; private set; }
    public int ModelNum { get; private set; }
}
