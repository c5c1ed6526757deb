/*
 * Switches one hero model between suits. The body gets the suit's texture, and each extra part of
 * the suit is either instantiated under its attachment root or, if it was built before, shown
 * again. Parts are loaded from Resources by prefab name, using HeroSuitNameMap to turn a
 * "role_suit_part" key into that name. After loading, each part stays as the first child of its
 * root. The parts a suit has come from the shared ChangeSuitManager config for RoleType.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroSuitManager : MonoBehaviour
{
    public GameObject HeroBody;
    public List<Texture> HeroSuitText;
    public List<GameObject> HeroSuitRoot;
    public int RoleType;
    List<GameObject> suitCacheList;
    public IDictionary<string,string> HeroSuitNameMap;
    public HeroSuitManager()
    {
        // Each key is the role type, suit number and part number joined by underscores, matching
        // the string built in ChangeSuit. A suit part with no entry here makes ChangeSuit throw
        // KeyNotFoundException.
        Dictionary<string, string> _dic =new Dictionary<string,string>();
        _dic.Add("1_2_1", "BaiDuXiong_IronMan_TK");
        _dic.Add("1_2_2", "BaiDuXiong_IronMan_XGL");
        _dic.Add("1_2_3", "BaiDuXiong_IronMan_XGR");
        _dic.Add("3_2_1", "BOBO_CatWoman_MZ");
        _dic.Add("3_2_2", "BOBO_CatWoman_YD");
        _dic.Add("5_2_1", "WangShu_Batman_TK");
        _dic.Add("5_2_2", "WangShu_Batman_YZ");
        HeroSuitNameMap = _dic;
    }
    public virtual void ChangeSuit(int _index)
    {
        // Every root's first child is hidden first, so switching to a suit with fewer parts, or
        // none, leaves no old part visible.
        for (int d = 0; d < HeroSuitRoot.Count; d++)
        {
            int _childCount = HeroSuitRoot[d].transform.childCount;
            if (_childCount > 0)
            {
                HeroSuitRoot[d].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        // Only indices 1 and 2 are kept; anything else, such as 0 or 3, falls back to suit 1, so
        // HeroSuitText[_index - 1] reads one of its first two entries.
        if (_index > 2 || _index < 1)
        {
            _index = 1; // defalut init
        }
        ExMethod.ChangeTex(HeroBody, HeroSuitText[_index - 1]);
        if (Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap.ContainsKey(RoleType + "_" + _index))
        {
            SuitInfo _sInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[RoleType + "_" + _index];
            // Part i is checked against the root at position i - 1, e.g. a suit with ModelNum 2
            // looks at the first two roots.
            for (int i = 1; i <= _sInfo.ModelNum; i++)
			{
                int _childCount = HeroSuitRoot[i-1].transform.childCount;
                if (_childCount == 0)
                {
                    string _roleType = _sInfo.RoleType+"_"+_sInfo.SuitNumber+"_"+ i;
                    string _suitName = HeroSuitNameMap[_roleType];
                    GameObject _suitPrefab = Resources.Load<GameObject>("Prefabs/Suits/" + _suitName);
                    GameObject _suitObj = (GameObject)GameObject.Instantiate(_suitPrefab, Vector3.zero, _suitPrefab.transform.localRotation);
                    // A new part is parented to the root whose name equals the prefab name, so
                    // root objects must be named after their prefabs.
                    for (int k = 0; k < HeroSuitRoot.Count; k++)
                    {
                        if (HeroSuitRoot[k].name == _suitName)
                        {
                            _suitObj.transform.parent = HeroSuitRoot[k].transform;
                            break;
                        }
                    }
                    // The local transform is reset after parenting so the part sits exactly at its
                    // root's origin.
                    _suitObj.transform.localPosition = Vector3.zero;
                    _suitObj.transform.localEulerAngles = Vector3.zero;
                    _suitObj.transform.localScale = Vector3.one;
                    if (_suitObj.transform.parent == null)
                    {
                        Debug.LogError("error!! suit have not found root, prefabName = "+_suitName);
                    }
                }
                else
                {
                    // A part built earlier is shown again instead of a second copy being loaded.
                    HeroSuitRoot[i-1].transform.GetChild(0).gameObject.SetActive(true);
                }
			}
        }
    }
}
