/*
 * Extends hero suit switching so the bamboo object also gets the texture that matches the suit
 * index.
 */
using UnityEngine;
using System.Collections.Generic;


public class PandaSuitManager : HeroSuitManager
{
    public List<Texture> BambooText;
    public GameObject BambooObj;
    public override void ChangeSuit(int _index)
    {
        base.ChangeSuit(_index);
        ExMethod.ChangeTex(BambooObj, BambooText[_index - 1]);
    }
}
