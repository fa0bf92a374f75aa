/*
 * The switch for incoming repeat calls, saved as 1 or 0 under "MakeACall", which CallSetupManager
 * reads. Turning it on passes the saved alarm id, or "alarm7" if none is saved, to
 * ExternalInterface.CallRepeatSetup; turning it off passes an empty id.
 */
using UnityEngine;

public class ReceiveSetup : CallSetup
{	
	const string DEFAULT_ALARM_ID = "alarm7";
	public UISprite repeateTime;

	protected override void PushOnOff()
	{
		base.PushOnOff ();
		SetRegistry();
		string alarmId = PlayerPrefs.GetString(CallSetupManager.RECEIVE_CALL_TYPE, DEFAULT_ALARM_ID);		
		if(pushImgOnOff)
		{
			ExternalInterface.Instance.CallRepeatSetup(alarmId);
		}
		else
		{
			ExternalInterface.Instance.CallRepeatSetup(string.Empty);
		}
	}
	
	protected override void SetRegistry()
	{
		PlayerPrefs.SetInt("MakeACall", pushImgOnOff ? 1 : 0);
		int result = PlayerPrefs.GetInt("MakeACall");
	}
	
	public static void ClearReceiveSetup()
	{
	}
	
	/// <summary>
	/// This overload does nothing; CallSetupManager uses the two-argument overload.
	/// </summary>
	public override void SetInfos (int pushOnOff)
	{
	
	}
	
	public void SetInfos(string repeatPattern, int callOnOff)
	{
		// An empty pattern leaves the current sprite in place.
		if(repeatPattern != string.Empty)
		{
			repeateTime.spriteName = repeatPattern;
		}
		
		pushImgOnOff = callOnOff == 0;
		// The base PushOnOff is used here, so a restore makes no CallRepeatSetup call and writes
		// nothing to PlayerPrefs.
		base.PushOnOff();
	}
}
