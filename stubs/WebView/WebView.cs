// Stand-in for the in-app web view plug-in: there is no browser here, so opening a page writes its URL to
// the log.
using UnityEngine;

public class WebView
{
	public void OpenUrl(string url)
	{
		Debug.Log("[WebView] open " + url);
	}
}
