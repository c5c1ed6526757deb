/*
 * Forces its camera to a 2:3 aspect and turns global fog off only while it renders.
 */
using UnityEngine;

public class CameraUIControl : MonoBehaviour {
   
	// Use this for initialization
	
	void Awake () {
	     camera.aspect = 0.6666667f;  
	}
	
	void OnPreRender() {
		RenderSettings.fog  = false;
	}
	
	void OnPostRender() {
		RenderSettings.fog = true;
	}
}
