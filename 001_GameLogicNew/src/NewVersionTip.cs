/*
 * Update prompt: the download button opens GameUIController's url, and closing the panel quits the
 * application instead of returning to the game.
 */
using UnityEngine;

public class NewVersionTip : MonoBehaviour
{

    public void Invoke_GotoDownLoadUrl()
	{
		Application.OpenURL(GameUIController.m_pIns.url);
    }

	public void Show(){
		this.gameObject.SetActive(true);
	}

    public void Invoke_CloseNewVersionPanel()
    {
        gameObject.SetActive(false);

		Application.Quit();
    }
}
