/*
 * Estimates the server clock by adding the local time elapsed since the last successful server
 * reply to the server time parsed from that reply. Tick must run for CurTime to update; a failed
 * request clears both values until the next success.
 */
using System;
/// <summary>
/// 服务器时钟
/// </summary>
public class ServerTimeManager
{
	private DateTime? serverTimeWhenStart;
	private DateTime curLocalTimeWhenSuccess;

	public ServerTimeManager()
	{
		ServerTime.OnGetServerTimeSuccess += onGetServerTimeSuccessHandler;
		ServerTime.OnGetServerTimeFailed += onGetServerTimeFailedHandler;
	}

	private void onGetServerTimeSuccessHandler(string[] _strs)
	{
		DateTime temp = new DateTime();
		temp = DateTime.Parse(_strs[0]);

		serverTimeWhenStart = temp;

		curLocalTimeWhenSuccess = DateTime.Now;
	}

	private void onGetServerTimeFailedHandler(string[] _strs)
	{
		serverTimeWhenStart = null;
		CurTime = null;
	}

	public DateTime? CurTime{get;private set;}

	public void Tick()
	{
		if (serverTimeWhenStart != null)
		{
			CurTime = serverTimeWhenStart.Value.Add(DateTime.Now.Subtract(curLocalTimeWhenSuccess));
		}
	}
}
