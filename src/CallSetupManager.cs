/*
 * Each time this object is enabled, it reads the saved repeat pattern and the call and push
 * switches from PlayerPrefs and hands them to the receive and news setup panels. CallRepeat moves
 * the More panel to the alarm-add screen.
 */
using UnityEngine;

public class CallSetupManager : MoreSub
{
	public const string REPEAT_PATTERN = "CallRepeatPattern";
	public const string RECEIVE_CALL_TYPE = "ReceiveCallType";
	public const string MAKE_A_CALL_ON_OFF = "MakeACall";
	public const string PUSH_ON_OFF = "PushOnOff";
	
	public ReceiveSetup receiveSetup;
	public NewsSetup newsSetup;
	
	public override void SetManager (MoreManager moreManager)
	{
		base.SetManager (moreManager);		
	}

	void OnEnable()
	{		
		SetInfos();
	}
	
	void CallRepeat()
	{
		moreManager.OpenMoreSub(MoreType.AlarmAdd);
	}
	
	void SetInfos()
	{
		// When nothing is saved, the repeat pattern is empty and both switches read as 1.
		string repeatPattern = PlayerPrefs.GetString(REPEAT_PATTERN, string.Empty);
		int callOnOff = PlayerPrefs.GetInt(MAKE_A_CALL_ON_OFF, 1);
		int pushOnOff = PlayerPrefs.GetInt(PUSH_ON_OFF, 1);
		receiveSetup.SetInfos(repeatPattern, callOnOff);
		newsSetup.SetInfos(pushOnOff);
	}
}
