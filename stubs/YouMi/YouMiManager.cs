// Stand-in for the YouMi video-ad SDK's YouMiManager: it reports the end of a rewarded video through these
// events. No ad plays here, so neither is ever raised.
using System;

public static class YouMiManager
{
	public static event Action OnPlayVideoComplete;
	public static event Action OnPlayVideoFail;
}
