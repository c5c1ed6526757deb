/*
 * Connection-failure popup whose close button quits the application.
 */
using UnityEngine;

public class FailureConnectTip : MonoBehaviour {



    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Invoke_CloseConnectPanel()
    {
        Application.Quit();
    }
}
