/*
 * Exchange-failure popup that only toggles its own visibility; its button handler just closes it.
 */
using UnityEngine;

public class ExchangeAwardFailTip : MonoBehaviour {

    public void ShowExPanel()
    {
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_CloseExPanel()
    {
        Close();
    }
}
