using UnityEngine;

public class UI_MainMenu : MonoBehaviour
{

    public Texture BackGround;
	// Use this for initialization
	void Start ()
    {
        // Immediately loads the "game" scene; this menu shows nothing itself.
        Application.LoadLevel("game");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
