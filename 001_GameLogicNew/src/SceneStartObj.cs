using UnityEngine;

/// <summary>
/// 起点场景: the start of a run before the first road: the door the runner breaks through, the
/// heroes standing there before the start and the coins laid out when the run truly starts.
/// </summary>
public class SceneStartObj : MonoBehaviour
{
    public static SceneStartObj m_pIns = null;

    public GameObject Avata;                // 起点上等待的角色
    public Animation DoorBreakAnim;         // 撞门动画
    public GameObject StartCoinsPrefab;     // 起点金币

    private GameObject startCoins;

    void Awake()
    {
        m_pIns = this;
    }

    public void SetActive(bool _active)
    {
        gameObject.SetActive(_active);
    }

    public void SetAvataActive(bool _active)
    {
        Avata.SetActive(_active);
    }

    public void CreateStartCoins()
    {
        DestoryStartCoins();
        startCoins = (GameObject)Instantiate(StartCoinsPrefab);
        startCoins.transform.parent = transform;
        startCoins.transform.localPosition = StartCoinsPrefab.transform.localPosition;
        startCoins.SetActive(true);
    }

    public void DestoryStartCoins()
    {
        if (startCoins != null)
        {
            Destroy(startCoins);
            startCoins = null;
        }
    }

    /// <summary>
    /// The door is behind the camera by now; stopping rewinds it whole for the next run.
    /// </summary>
    public void ResetAnimDoorBreak()
    {
        DoorBreakAnim.Stop();
    }
}
