/*
 * Keeps this object on the ground under the player role each frame, found by a downward raycast
 * that skips the coin layer.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {
    public static Shadow m_pIns;
	// Use this for initialization
    void Awake()
    {
        m_pIns = this;
    }
    void LateUpdate()
    {
	    Vector3 pos1 = RoleControl.m_pIns.transform.position;
        pos1 += Vector3.up;

        RaycastHit Hit;
        //层数
        int layerNum = 1 << (Common.COIN_LAYER);
        layerNum = ~layerNum;
        if (Physics.Raycast(pos1, -Vector3.up, out Hit, 100,layerNum))
        {
            Vector3 pos = transform.position;
            // Sits 0.1 above the hit point; if the ray hits nothing within 100 units of its start
            // one unit above the role, the object stays where it was.
            pos = Hit.point + new Vector3(0,0.1f,0);
            transform.position = pos;
            
        }
        else
        { 

        }

	}

    public void SetRenderEnable(bool able)
    {
        this.renderer.enabled = able;
    }
}
