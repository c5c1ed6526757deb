/*
 * Switches the world look between scene modes: normal, portal, sea, beach and forest. Each mode
 * sets global fog, the skybox, the camera's field of view and pitch, the CameraFocus quality
 * preset and the sea effect objects. A water object is created on the first switch to sea, and
 * every other mode hides it through hideWaterRoot. The object survives scene loads, and the last
 * Awake publishes itself as m_pIns. CurSceneType records the mode that was applied last.
 */
using UnityEngine;

public class ConditionController : MonoBehaviour
{
    public static ConditionController m_pIns;
    public Material m_pSkyNormal;
    public Material m_pSkyProtal;
    public Material m_pSkySea;
    /// <summary>
    /// Created only by SetSeaCondition. HTLiquidSpriteSheet animates its materials only while this
    /// object exists and is active.
    /// </summary>
    [HideInInspector] public GameObject m_pWaterRoot;
    public GameObject[] SeaEffect;

    public Camera visCamera;
    public GameObject Light_Obj;

    public Material[] SkyBoxMat;
    public bool m_bIsNight = false;



	public GameObject Obj_SpotLight;

    private void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
    }

    public SceneType CurSceneType { get; private set; }

    /// <summary>
    /// 世界状态Reset
    /// </summary>
    public void ResetAllCondition()
    {
        // ResetAllCondition applies the normal defaults first, including white fog, grey light,
        // white ambient and zero camera pitch. It then switches back to sea mode if SceneTools
        // reports a sea scene.
        CurSceneType = SceneType.Normal;

        RenderSettings.fogColor = new Color(255/255f, 255/255f, 255/255f);
        RenderSettings.fogStartDistance = 40;
        Light_Obj.light.color = new Color(201/255f, 201/255f, 201/255f);
      
        RenderSettings.ambientLight = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
        hideWaterRoot();
        RenderSettings.skybox = m_pSkyNormal;
        CameraFocus.m_pIns.ChangeNormalQua();
        visCamera.fieldOfView = 70;
        visCamera.transform.localEulerAngles = new Vector3(0, 0, 0);

        // Sea effects are turned off here before the sea check, so only SetSeaCondition turns them
        // back on.
        for (int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(false);
        }
		if (SceneTools.m_pIns.CurSceneType == SceneType.Sea)
		{
			// This runs after the defaults, so sea fog, the sea skybox, field of view 101 and
			// pitch 6 replace them. The light colour and ambient set above are kept.
			SetSeaCondition();
		}
        // Zeroes the skybox counter so the next InOrderSkyBox call starts counting from 1 again.
        Reset();

        Obj_SpotLight.SetActive(false);
    }

    /// <summary>
    /// 传送门状态
    /// </summary>
    public void SetPortalCondition()
    {
        CurSceneType = SceneType.Trans;

        RenderSettings.fogColor = new Color(0/255f, 0/255f, 0/255f);
        RenderSettings.fogStartDistance = 10;
        RenderSettings.skybox = m_pSkyProtal;
        hideWaterRoot();
        CameraFocus.m_pIns.ChangePortalQua();
        for (int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(false);
        }
        // Portal mode uses black fog starting at 10 and field of view 65, and leaves the camera
        // level.
        visCamera.fieldOfView = 65;
        visCamera.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 普通状态
    /// </summary>
    public void SetNormalCondition()
    {
        CurSceneType = SceneType.Normal;

        RenderSettings.fogColor = new Color(255 / 255f, 255 / 255f, 255 / 255f);
        RenderSettings.fogStartDistance = 40;
        InOrderSkyBox();
        hideWaterRoot();
        CameraFocus.m_pIns.ChangeNormalQua();
        visCamera.fieldOfView = 70;
        // Normal, beach and forest modes tilt the camera down 25 degrees. ResetAllCondition leaves
        // it level at 0.
        visCamera.transform.localEulerAngles = new Vector3(25,0,0);
    }

    /// <summary>
    /// 海洋状态
    /// </summary>
    public void SetSeaCondition()
    {
        CurSceneType = SceneType.Sea;
        RenderSettings.fogColor = new Color(  0/255f, 193/255f, 244/255f);
        RenderSettings.fogStartDistance = 40;
        RenderSettings.skybox = m_pSkySea;


        // Unity's null test is also true after the object is destroyed, so a destroyed water
        // object is rebuilt from the WaterRoot prefab. It is hidden from the hierarchy,
        // unparented, placed at height 11.5 and flipped 180 degrees about z.
        if (m_pWaterRoot == null)
        {
            m_pWaterRoot = Instantiate(Resources.Load<GameObject>("Prefabs/WaterRoot")) as GameObject;
            m_pWaterRoot.hideFlags = HideFlags.HideInHierarchy;
            m_pWaterRoot.transform.parent = null;
            m_pWaterRoot.transform.localPosition = new Vector3(0, 11.5f, 0);
            m_pWaterRoot.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
            m_pWaterRoot.transform.localScale = Vector3.one;
        }
        m_pWaterRoot.SetActive(true);
        CameraFocus.m_pIns.ChangeSeaQua();

        for (int i = 0; i < SeaEffect.Length; i++)
        {
                SeaEffect[i].SetActive(true);
        }
        visCamera.fieldOfView = 101;
        visCamera.transform.localEulerAngles = new Vector3(6, 0, 0);
    }

    /// <summary>
    /// 沙滩状态
    /// </summary>
    public void SetBeachCondition()
    {
        CurSceneType = SceneType.Beach;
        RenderSettings.fogColor = new Color( 141/255f, 255/255f, 137/255f);
        RenderSettings.fogStartDistance = 40;
        InOrderSkyBox();
        hideWaterRoot();
        CameraFocus.m_pIns.ChangeNormalQua();
        visCamera.fieldOfView = 70;
        visCamera.transform.localEulerAngles = new Vector3(25, 0, 0);
    }

    /// <summary>
    /// 森林状态
    /// </summary>
    public void SetForestCondition()
    {
        CurSceneType = SceneType.Forest;
        RenderSettings.fogColor = new Color(141/255f, 208/255f, 141/255f);
        RenderSettings.fogStartDistance = 40;
        InOrderSkyBox();
        hideWaterRoot();
        CameraFocus.m_pIns.ChangeNormalQua();
        visCamera.fieldOfView = 70;
        visCamera.transform.localEulerAngles = new Vector3(25, 0, 0);
    }

    /// <summary>
    /// Counts InOrderSkyBox calls in the cycle 1, 2, 3, 4, 1 and so on. Only Reset sets it back to
    /// 0.
    /// </summary>
    private int _index = 0;
    private int index
    {
        get { return _index; }
        set { _index = value; }
    }

    /// <summary>
    /// 按先后顺序循环
    /// </summary>
    private void InOrderSkyBox()
    {
        // Wraps before incrementing. A stored 4 becomes 0 and then 1, so the counter never holds a
        // value above 4.
        if (index >= 4)
        {
            index = 0;
        }

        // The skybox assigned does not depend on the counter. Every call sets m_pSkyNormal.
        RenderSettings.skybox = m_pSkyNormal;
        index++;
    }

    /// <summary>
    /// 重置下次切换场景时的初始时间
    /// </summary>
    private void Reset()
    {
        index = 0;
    }

    /// <summary>
    /// 所有场景类型的切换状态
    /// </summary>
    private void MorningFogColorSetting()
    {
        // Picks a fog colour from SceneBuilder's next scene type index. Only the values 1, 3 and 4
        // are handled, and any other value leaves the fog colour unchanged. The Noon, Dusk, Night
        // and Snow variants below follow the same pattern with their own colours.
        switch (SceneBuilder.m_pIns.nextSceneTypeIndex)
        {
            case 1:
                {
                    RenderSettings.fogColor = new Color(23/255f, 91/255f, 158/255f);
                    break;
                }
            case 3:
                {
                    RenderSettings.fogColor = new Color(54/255f, 135/255f, 229/255f);
                    break;
                }
            case 4:
                {
                    RenderSettings.fogColor = new Color(72/255f, 167/255f, 89/255f);
                    break;
                }
        }
    }

    private void NoonFogColorSetting()
    {
        switch (SceneBuilder.m_pIns.nextSceneTypeIndex)
        {
            case 1:
                {
                    RenderSettings.fogColor = new Color(163/255f, 224/255f, 1);
                    break;
                }
            case 3:
                {
                    RenderSettings.fogColor = new Color(53/255f, 213/255f, 1);
                    break;
                }
            case 4:
                {
                    RenderSettings.fogColor = new Color(112/255f, 1, 137/255f);
                    break;
                }
        }
    }

    private void DuskFogColorSetting()
    {
        switch (SceneBuilder.m_pIns.nextSceneTypeIndex)
        {
            case 1:
                {
                    RenderSettings.fogColor = new Color(45/255f, 19/255f, 128/255f);
                    break;
                }
            case 3:
                {
                    RenderSettings.fogColor = new Color(20/255f, 89/255f, 129/255f);
                    break;
                }
            case 4:
                {
                    RenderSettings.fogColor = new Color(37/255f, 92/255f, 47/255f);
                    break;
                }
        }
    }

    private void NightFogColorSetting()
    {
        switch (SceneBuilder.m_pIns.nextSceneTypeIndex)
        {
            case 1:
                {
                    RenderSettings.fogColor = new Color(12/255f, 23/255f, 51/255f);
                    break;
                }
            case 3:
                {
                    RenderSettings.fogColor = new Color(10/255f, 46/255f, 105/255f);
                    break;
                }
            case 4:
                {
                    RenderSettings.fogColor = new Color(14/255f, 51/255f, 20/255f);
                    break;
                }
        }
    }

    private void SnowFogColorSetting()
    {
        switch (SceneBuilder.m_pIns.nextSceneTypeIndex)
        {
            case 1:
                {
                    RenderSettings.fogColor = new Color(255/255f, 255/255f, 255/255f);
                    break;
                }
            case 3:
                {
                    RenderSettings.fogColor = new Color(184/255f, 255/255f, 182/255f);
                    break;
                }
            case 4:
                {
                    RenderSettings.fogColor = new Color(184/255f, 255/255f, 182/255f);
                    break;
                }

        }
    }

    private void hideWaterRoot()
    {
        // The null test lets the modes run before any sea mode has created the water object.
        if (m_pWaterRoot != null)
        {
            m_pWaterRoot.SetActive(false);
        }
    }
}
