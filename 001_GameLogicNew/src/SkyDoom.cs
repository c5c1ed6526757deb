using UnityEngine;

public class SkyDoom : MonoBehaviour {
	// Update is called once per frame
	void Update () {
        Vector3 pos = RoleControl.m_pIns.transform.position;
        // Follows the role on x and z only; height stays at -2.
        this.transform.position = new Vector3(pos.x,-2,pos.z);
	}
}
