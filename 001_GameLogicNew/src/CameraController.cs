/*
 * Switches the main and UI cameras between role-display setups by changing clip planes, draw
 * order, projection and position. m_pIns is set in Awake, so callers must wait until Awake has
 * run.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	public Camera MainCamera;
	public Camera UICamera;
	public static CameraController m_pIns = null;
	private void Awake(){
		m_pIns = this;
	}
	public void MainPanelRoleSetCamera()
	{
		MainCamera.SetViewArea(0.3f, 60);
		// A higher depth renders later, so here the UI camera draws over the main camera. The
		// reset method swaps this order back.
		MainCamera.depth = 0;
		UICamera.depth = 1;
	}
	
	public void MainPanelRoleResetCamera()
	{
		MainCamera.SetViewArea(-3, 4.8f);
		MainCamera.depth = 1;
		UICamera.depth = 0;
	}
	public void CharacterPanelRoleSetCamera(){
		MainCamera.orthographic = true;
		MainCamera.SetViewArea(-3, 4.8f);
		UICamera.depth = 0;

		Vector3 pos = MainCamera.transform.localPosition;
		pos = new  Vector3(-14.7f, 0.072f,-0.53f);
		MainCamera.transform.localPosition = pos;
	}
	public void CharacterPanelRoleResetCamera(){
		Vector3 pos = MainCamera.transform.localPosition;
		pos = new  Vector3(0, 0.072f,-0.53f);
		MainCamera.transform.localPosition = pos;
	}
}
