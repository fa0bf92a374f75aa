/*
 * The time picker on the alarm add screen. Hours cycle from "01" to "12" and minutes from "00" to
 * "50" in steps of ten. Each tap advances an index into a lazily built list, switches the digit
 * sprite and reports the text to AlarmAdd. SetAlarmAdd starts from AlarmAdd's stored hour and
 * minutes, and SetEditAlarmAdd from an existing alarm's time. One of them must run before any tap,
 * since the sprite setters call alarmAdd.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>Manages the alarm times setup</summary>
public class AlarmTimeItem : MonoBehaviour 
{
	public const string AM = "AM";
	public const string PM = "PM";

	public UILabel ampm;
	public UILabel hours;
	public UILabel minutes;
	public UISprite timeBackGroundSprite;
	public UISprite timeInfoSprite;
	public UISprite ampmSprite;
	public UISprite hoursSprite;
	public UISprite minutesSprite;

	private bool amPm = false;
	/// <summary>
	/// mi indexes the minute list, so 0 is "00" and 5 is "50". ho likewise indexes hour, so 0 is
	/// "01".
	/// </summary>
	private int mi;
	private AlarmAdd alarmAdd;
	private List<string> hour = new List<string>();
	private List<string> minute =new List<string>();
	private int ho = 7;
	private bool isSetDefaultInfo;

	public void SetAlarmAdd(AlarmAdd alarmAdd)
	{
		SetDefaultInfo();
		
		this.alarmAdd = alarmAdd;
		
		if(alarmAdd.hours != null && alarmAdd.hours != string.Empty)
		{
			// The hour list starts at "01", so "08" is index 7.
			ho = int.Parse(alarmAdd.hours) - 1;
		}
		// amPm is reset to AM without changing the AM/PM sprite, so the next SetAmPm shows PM.
		amPm = false;
		Debug.Log(hour.Count);
		
		SetHoursSprite(hour[ho]);
		
		if(alarmAdd.minutes != null && alarmAdd.minutes != string.Empty)
		{
			// Minutes round down to the ten: "37" gives 3, shown as "30".
			mi = int.Parse(alarmAdd.minutes) / 10;
		}
		
		if(mi < 0) mi = 0;
		
		SetMinutesSprite(minute[mi]);
	}

	public void SetEditAlarmAdd(string ampm, AlarmInfo alarmInfo, AlarmAdd alarmAdd)
	{
		SetDefaultInfo();
		
		this.alarmAdd = alarmAdd;
		string[] time = alarmInfo.AlarmingTime.Split(':');
		SetAmPmSprite(ampm);
		amPm = ampm.ToUpper() == PM;
		SetHoursSprite(time[0]);
		SetMinutesSprite(time[1]);
		// Indexes are set after the sprites so taps continue from the edited time; "10:20" gives
		// ho 9 and mi 2.
		ho = int.Parse(time[0]) - 1;
		mi = int.Parse(time[1]) / 10;
	}

	private void Start()
	{
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, timeBackGroundSprite, "alarm_bg_time");
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, timeInfoSprite, "alarm_time");
		SetDefaultInfo();

	}
	
	private void SetDefaultInfo()
	{
		// The guard lets Start and the setup calls run in either order while filling the lists
		// only once.
		if( isSetDefaultInfo ) return;
		
		isSetDefaultInfo = true;
		
		for(int i = 0; i < 12; i++)
		{
			hour.Add((i + 1).ToString("00"));
			if(i < 6)
			{
				minute.Add((i * 10).ToString("00"));
			}
		}
	}

	public void SetAmPm()
	{
		if(amPm)
		{
			SetAmPmSprite("AM");
			amPm = false;
		}
		else
		{
			SetAmPmSprite("PM");
			amPm = true;
		}
	}

	public void SetHours()
	{
		ho++;
		// Past "12" the hour wraps back to "01".
		if(ho > 11)
		{
			SetHoursSprite("01");
			ho = 0;
			return;
		}
		SetHoursSprite(hour[ho]);
	}

	public void SetMinutes()
	{
		mi++;
		if (mi > 5)
		{
			mi = 0;
		}
		SetMinutesSprite(minute[mi]);
	}

	private void SetHoursSprite(string text)
	{
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), hoursSprite, "bt_alarm_2_" + text);
		alarmAdd.SetHours(text);
	}

	private void SetAmPmSprite(string text)
	{

		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), ampmSprite, "bt_alarm_1_" + text.ToLower());
	}

	private void SetMinutesSprite(string text)
	{
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), minutesSprite, "bt_alarm_3_" + text);
		alarmAdd.SetMinutes(text);
	}
}
