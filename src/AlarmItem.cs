/*
 * One row of the alarm list. SetInfos copies an AlarmInfo into the labels, localising the weekday
 * text, and then applies the on/off state to the switch. That step rewrites the alarm's
 * alarmInfo_N preference with the new flag and tells the phone side, through ExternalInterface, to
 * register or drop the repeating call. DeleteItem works only in edit mode. It removes the entry,
 * shifts later entries down a slot so stored indices stay contiguous, refreshes the moved rows and
 * asks AlarmSetup to destroy this row and reposition the grid.
 */
using System;
using UnityEngine;

/// <summary>Manages the individual items</summary>
public class AlarmItem : MonoBehaviour 
{
	public UISprite switchBtn;
	public UISprite callType;
	public UISprite background;
	public UILabel alarmDate;
	public UILabel alarmAmPm;
	public UILabel alarmTime;
	public UILabel alarmType;
	public GameObject EditButton;
	public GameObject DeleteButton;

	private AlarmInfo alarmInfo;
	/// <summary>
	/// switchChange holds the state the next SwitchBtnToggle applies. Each toggle applies it and
	/// then stores the opposite, so the following call flips the alarm.
	/// </summary>
	private bool	switchChange=false;
	private	int alarmIndex;
	private string alarmInfoText;
	private AlarmSetup alarmSetup;
	private	bool editMode=false;

	void OnEnable()
	{
		// Sprites are reassigned from the Alarm atlas on every enable. callType only gets its
		// atlas here; its sprite name comes from the alarm icon in SetInfos.
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), background, "alarm_list");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), switchBtn, "bt_on_off");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), EditButton.GetComponent<UISprite>(), "bt_alarm_edit_edit");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), DeleteButton.GetComponent<UISprite>(), "bt_alarm_edit_del");
		callType.atlas = Resources.Load<UIAtlas>("Atlas/Alarm");
	}

	public void SetInfos(AlarmSetup alarmSetup, AlarmInfo alarmInfo)
	{
		this.alarmSetup = alarmSetup; 
		this.alarmIndex = alarmInfo.AlarmIndex;
		this.switchChange = alarmInfo.SwitchBtnOnOff;
		this.alarmInfo=alarmInfo;

		// The colon is shown as two spaces, so "10:05" displays as "10  05".
		this.alarmTime.text = alarmInfo.AlarmingTime.Replace(":", "  ");
		this.alarmAmPm.text = GetUIAlarmToUpper(alarmInfo.AlarmingAmPm);
		this.alarmDate.text = GetUIAlarmDate(alarmInfo.AlarmingDate);
		this.alarmType.text = GetUIAlarmType(alarmInfo.AlarmingType);
		ChangeCallType(alarmInfo.AlarmingIcon);
		SwitchBtnToggle();
	}

	private string GetUIAlarmType(string alarmType)
	{
		// The stored type is a content id, and the label shows that content's title from
		// InstanceDB.
		Contents contentText = InstanceDB.Instance.GetPhoneContents(alarmType);
		return contentText.Title;
	}

	private string GetUIAlarmToUpper(string alarmText)
	{
		return alarmText.ToUpper();
	}

	private string GetUIAlarmDate(string alarmDate)
	{
		// For locales other than KR, JP, CN and EN the result stays empty, leaving the date label
		// blank.
		string result = string.Empty;
		
		// Stored days are comma-joined codes such as "MON,WED". Each code becomes a local weekday
		// character and each comma gains a space. The full MON-to-SUN list collapses to a single
		// every-day word.
		if( AppData.Instance.LocaleInfo == "KR" )
		{
			//날짜정보 "KR"일때 
			result = alarmDate.Replace("MON","월");
			result = result.Replace("TUE","화");
			result = result.Replace("WED","수");
			result = result.Replace("THU","목");
			result = result.Replace("FRI","금");
			result = result.Replace("SAT","토");
			result = result.Replace("SUN","일");
			result = result.Replace(",",", ");
			result = result.Replace("월, 화, 수, 목, 금, 토, 일", "매일");
		}
		else if( AppData.Instance.LocaleInfo == "JP" || AppData.Instance.LocaleInfo == "CN" )
		{
			result = alarmDate.Replace("MON","月");
			result = result.Replace("TUE","火");
			result = result.Replace("WED","水");
			result = result.Replace("THU","木");
			result = result.Replace("FRI","金");
			result = result.Replace("SAT","土");
			result = result.Replace("SUN","日");
			result = result.Replace(",",", ");
			result = result.Replace("月, 火, 水, 木, 金, 土, 日", "毎日");
		}
		else if( AppData.Instance.LocaleInfo == "EN" )
		{
			// EN keeps the codes unchanged; only the comma spacing and the every-day collapse
			// apply.
			result = alarmDate.Replace("MON","MON");
			result = result.Replace("TUE","TUE");
			result = result.Replace("WED","WED");
			result = result.Replace("THU","THU");
			result = result.Replace("FRI","FRI");
			result = result.Replace("SAT","SAT");
			result = result.Replace("SUN","SUN");
			result = result.Replace(",",", ");
			result=result.Replace("MON, TUE, WED, THU, FRI, SAT, SUN", "EveryDay");
		}
		
		return result;
	}
	
	private void SwitchBtnToggle()
	{
		// The stored value has six '^' fields: on/off, type, time, AM/PM, days and icon. Fields 1
		// to 5 are copied back unchanged, so the key must already hold all six.
		alarmInfoText =PlayerPrefs.GetString("alarmInfo_"+ alarmIndex.ToString(), string.Empty);
		//alarmInfo_0:false^SMS^ 10:05^AM^MON^1
		string[]Alarms = alarmInfoText.Split("^"[0]);
		Debug.Log("alarmInfo_" + alarmIndex.ToString() + ":" + alarmInfoText);

		// On: the knob moves right, the value is saved with "true" first, and the phone gets the
		// key name joined by '^' to the full value.
		if(switchChange)
		{
			switchBtn.transform.localPosition = new Vector3(215, 0, 0);
			string resultText="true^" + Alarms[1] + "^" + Alarms[2] + "^" + Alarms[3] + "^" + Alarms[4] + "^" + Alarms[5];
			PlayerPrefs.SetString("alarmInfo_"+ alarmIndex.ToString(), resultText);
			PlayerPrefs.GetString("alarmInfo_"+ alarmIndex.ToString());
			// The opposite is stored so that the next call turns the alarm off.
			switchChange = false;
			ExternalInterface.Instance.CallRepeatSetup("alarmInfo_"+ alarmIndex.ToString() + "^" + "true" + "^" + Alarms[1] + "^" + Alarms[2] + "^" + Alarms[3] + "^" +Alarms[4] + "^" + Alarms[5]);
		}
		else
		{	
			// Off: the knob moves left, the value is saved with "false" first, and the phone is
			// asked to drop the repeat.
			switchBtn.transform.localPosition = new Vector3(161, 0, 0);
			PlayerPrefs.SetString("alarmInfo_"+alarmIndex.ToString(),"false^" + Alarms[1] + "^" + Alarms[2]+ "^" + Alarms[3] + "^" + Alarms[4]+ "^" + Alarms[5]);
			PlayerPrefs.GetString("alarmInfo_"+ alarmIndex.ToString());
			switchChange =true;
			ExternalInterface.Instance.DeleteCallRepeatSetup("alarmInfo_" + alarmIndex.ToString() + "^" + "false^" + Alarms[1] + "^" + Alarms[2] + "^" + Alarms[3] + "^" + Alarms[4] + "^" + Alarms[5]);
		}
	}	

	private void ChangeCallType(string alarmIcon)
	{
		SetCallTypeImage(alarmIcon);
	}

	private void SetCallTypeImage(string callTypeName)
	{
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), callType, callTypeName.ToUpper());
	}
	
	#region ALARMITEM DELETE
	private void DeleteItem()
	{
		// Deletes are honoured only while AlarmSetup has written "true" to EditIndecator in edit
		// mode.
		string editIndecator = PlayerPrefs.GetString("EditIndecator");
		if(editIndecator == "true")
		{
			string info = PlayerPrefs.GetString("alarmInfo_"+ alarmIndex.ToString(), string.Empty);
			if( info != string.Empty )
			{
				// The cancel request uses the stored value with each "true" replaced by "false",
				// matching the off form the toggle sends.
				ExternalInterface.Instance.DeleteCallRepeatSetup("alarmInfo_" + alarmIndex.ToString() + "^" + info.Replace("true", "false"));
			}
			Debug.Log("ALARM DELETE : " +  info);
			// The later alarms move down one slot, as the loader stops at the first empty index; the
			// phone drops the last slot and takes each moved alarm under its new one.
			int last = alarmIndex;
			// Example: alarms 0 to 3 exist and 1 is deleted. Slots 2 and 3 are copied to 1 and 2,
			// last ends at 3, the phone drops slot 3 and key 3 is removed.
			for(string next; (next = PlayerPrefs.GetString("alarmInfo_" + (last + 1), string.Empty)) != string.Empty; last++)
				PlayerPrefs.SetString("alarmInfo_" + last, next);
			if(last > alarmIndex)
				ExternalInterface.Instance.DeleteCallRepeatSetup("alarmInfo_" + last + "^" + PlayerPrefs.GetString("alarmInfo_" + last).Replace("true", "false"));
			PlayerPrefs.DeleteKey("alarmInfo_"+ last.ToString());
			// Rows past the deleted index are rebuilt from their new slot. SetInfos runs the
			// toggle again, which re-saves the slot and registers or cancels it with the phone
			// under the new key.
			foreach(AlarmItem item in alarmSetup.grid.GetComponentsInChildren<AlarmItem>())
			{
				if(item.alarmIndex > alarmIndex)
				{
					string[] moved = PlayerPrefs.GetString("alarmInfo_" + (item.alarmIndex - 1)).Split('^');
					item.SetInfos(alarmSetup, new AlarmInfo(moved[0], moved[1], moved[2], moved[3], moved[4], item.alarmIndex - 1, moved[5]));
				}
			}
			PlayerPrefs.Save();
			// AlarmSetup destroys this row itself before the grid repositions.
			AlarmGridReposition();
		}
	}
	#endregion
	
	#region DELETE DESTROY REPOSITION
	private void OpenAlarmAdd()
	{
		// Passes this row and its AlarmInfo to AlarmSetup, which opens the add screen with them.
		alarmSetup.OpenAlarmAdd(this.gameObject, alarmInfo);
	}

	private void AlarmGridReposition()
	{
		Debug.Log("ALARMITEM REPOSIION");
		alarmSetup.AlarmListReposition(this.gameObject);
	}
	
	public void SetEditMode(bool editMode)
	{
		SetModeOnOff(editMode);
	}
	
	/// <summary>
	/// The edit and delete buttons are always shown or hidden together.
	/// </summary>
	private void SetModeOnOff(bool isOnOff)
	{
		NGUITools.SetActive(EditButton, isOnOff);
		NGUITools.SetActive(DeleteButton, isOnOff);
	}
	#endregion
}
