/*
 * Popup confirming a claimed role unlock. It shows one role icon and the name, and closing
 * forwards to the PopPackageLogic stored by Init.
 */
using UnityEngine;

public class UnlockSuccessTip : MonoBehaviour {

    [SerializeField]
    public GameObject[] unlockRoleIconArr;//解锁后的角色icon

    [SerializeField]
    public UILabel unlockRoleNameTxt;//解锁后的角色名

    PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    //角色解锁成功，领取后的领取成功页面
    public void HandRoleSucesss(int _index, string _roleName)
    {
        for (int i = 0; i < unlockRoleIconArr.Length; i++)
        {
            unlockRoleIconArr[i].SetActive(false);
        }
        // _index is 1-based, so 1 shows element 0, and it must lie between 1 and the array length.
        unlockRoleIconArr[_index - 1].SetActive(true);
        unlockRoleNameTxt.SetText(_roleName);
        gameObject.SetActive(true);
    }

    public void Invoke_CloseHandRoleSucesssPanel()
    {
        popPackageLogic.Invoke_CloseHandRoleSucesssPanel();
        gameObject.SetActive(false);
    }
}
