/*
 * The repeat-call option screen. Selecting a button moves the single check mark onto it and
 * applies its repeat type. It also saves the button's sprite name, minus the last underscore
 * suffix, as the chosen pattern. OnEnable puts the check mark back on the first grid child whose
 * sprite starts with that saved pattern.
 */
using System;
using UnityEngine;

public class CallRepeatManager : MoreSub 
{
	public UISprite		checkMark;
	public Transform	repeatGrid;

	private Vector3		baseCheckPosition = new Vector3(91f, 67f, 0f);

	private void Select(GameObject go)
	{
		SetCheckMark(go);

		CallRepeatButton button		= go.GetComponent<CallRepeatButton>();
        
		SetAlarm(button.repeatType, button.repeatMinute);

		SetAlarmRegistry(go.GetComponent<UISprite>().spriteName);
	}

	public override void SetManager(MoreManager moreManager)
	{
		base.SetManager(moreManager);
	}

	private void OnEnable()
	{
		string patternName		= PlayerPrefs.GetString("CallRepeatPattern", string.Empty);
		if(patternName == string.Empty)
		{
			return;
		}

		for (int i = 0; i < repeatGrid.childCount; i++)
		{
			UISprite sprite		= repeatGrid.GetChild(i).GetComponent<UISprite>();
			if (sprite.spriteName.StartsWith(patternName))
			{
				SetCheckMark(sprite.gameObject);
				break;
			}
		}
	}
	
	private void SetCheckMark(GameObject go)
	{
		// The mark is reparented and given the same local offset and unit scale, so it sits in the
		// same spot on any button.
		checkMark.gameObject.SetActive(false);
		checkMark.transform.parent			= go.transform;
		checkMark.transform.localPosition	= baseCheckPosition;
		checkMark.transform.localScale		= new Vector3(1f, 1f, 1f);
		checkMark.gameObject.SetActive(true);
	}
	
	private void SetAlarmRegistry(string spriteName)
	{
		// The text from the last underscore on is dropped, so "x_10_on" is saved as "x_10".
		PlayerPrefs.SetString("CallRepeatPattern", spriteName.Substring(0, spriteName.LastIndexOf("_")));
		PlayerPrefs.GetString("CallRepeatPattern");
	}
	
	private void SetAlarm(CallRepeatType repeatType, int repeatMinute)
	{
		if (repeatMinute == 0)
		{
			Call();
		}
		else
		{
			//상황에 따라 반복 알람을 조절한다.
			ExternalInterface.Instance.CallRepeatSetup(repeatType.ToString());
			PlayerPrefs.SetString(CallSetupManager.RECEIVE_CALL_TYPE, repeatType.ToString());
		}
	}
	
	/// <summary>
	/// Back returns to the alarm list screen.
	/// </summary>
	protected override void Back()
	{
		moreManager.OpenMoreSub(MoreType.AlarmSetup);
	}
	
	private void Call()
	{
	}
}
