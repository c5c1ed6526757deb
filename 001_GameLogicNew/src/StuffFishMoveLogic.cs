/*
 * A component whose Start and Update are both empty.
 */
using UnityEngine;

public class StuffFishMoveLogic : MonoBehaviour 
{

	void Start () {
	
	}
	
	void Update () {
	
	}
}
