/*
 * A weekday button that reports its WeekType to AlarmAdd; SetManager must run before SetWeekType.
 */
using UnityEngine;

/// <summary>Manage the Alarm Week Day</summary>
public class AlarmWeekItem : AlarmWeek
{
	private string alarmWeek;
	
	public void SetWeekType()
	{
		alarmAdd.SetWeek(weekType);
		Debug.Log(weekType);
	}
	
	public WeekType GetWeekType()
	{
		return weekType;
	}
}
