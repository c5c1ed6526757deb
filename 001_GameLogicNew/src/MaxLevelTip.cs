/*
 * Announces that a role reached max level. It shows one role picture plus its name, replays a
 * scale tween, and on close tells PopPackageLogic before hiding itself.
 */
using UnityEngine;

public class MaxLevelTip : MonoBehaviour
{
    [SerializeField]
    public UILabel roleNameTxt;

    [SerializeField]
    public GameObject[] rolePicArrObj;
    [SerializeField]
    public TweenScale maxLevelTween;

    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    /// <summary>
    /// _index is zero-based into rolePicArrObj; every picture is hidden first so exactly one stays
    /// visible.
    /// </summary>
    public void ShowMaxLevel(int _index, string _roleName)
    {
        for (int i = 0; i < rolePicArrObj.Length; i++) {
            rolePicArrObj [i].SetActive (false);
        }
		rolePicArrObj [_index].SetActive (true);
        roleNameTxt.SetText(_roleName);

        maxLevelTween.ResetToBeginning();
        maxLevelTween.PlayForward();
        gameObject.SetActive(true);
    }

    public void Invoke_CloseMaxLevel()
    {
        popPackageLogic.Invoke_CloseMaxLevel();
        gameObject.SetActive(false);
    }
}
