/*
 * An immutable record of one saved alarm, built from the fields of a '^'-separated preference
 * string and exposed through read-only properties. Only the index is numeric, and the on/off flag
 * is parsed from text.
 */
using UnityEngine;

public class AlarmInfo
{
	private bool switchBtnOnOff;
	private string alarmingTime;
	private string alarmingAmPm;
	private string alarmingDate;
	private string alarmingType;
	private string alarmingIcon;
	private int alarmIndex;
	
	public AlarmInfo(string onOff, string alarmingType, string alarmingTime, string alarmingAmPm, string alarmingDate, int alarmIndex, string alarmingIcon)
	{
		// Only the exact lowercase text "true" turns the alarm on; "True" or any other value means
		// off.
		if(onOff == "true")
		{
			this.switchBtnOnOff = true;
		}
		else
		{
			this.switchBtnOnOff = false;
		}
		this.alarmingIcon = alarmingIcon;
		this.alarmIndex = alarmIndex;
		this.alarmingDate = alarmingDate;
		this.alarmingAmPm = alarmingAmPm;
		this.alarmingTime = alarmingTime;
		this.alarmingType = alarmingType;
	}

	#region GetInfos
	public int AlarmIndex
	{
		get
		{
			return alarmIndex;
		}
	}
	
	public bool SwitchBtnOnOff
	{
		get
		{
			return switchBtnOnOff;
		}
	}
	
	public string AlarmingTime
	{
		get
		{
			return alarmingTime;
		}
	}
	
	public string AlarmingDate
	{
		get
		{
			return alarmingDate;
		}
	}
	
	public string AlarmingType
	{
		get
		{
			return alarmingType;
		}
	}
	
	public string AlarmingAmPm
	{
		get
		{
			return alarmingAmPm;
		}
	}

	public string AlarmingIcon
	{
		get
		{
			return alarmingIcon;
		}
	}

	/// <summary>
	/// The icon and AM/PM fields are left out of this debug text.
	/// </summary>
	public override string ToString()
	{
		return string.Format("[AlarmInfo: AlarmIndex={0}, SwitchBtnOnOff={1}, AlarmingTime={2}, AlarmingDate={3}, AlarmingType={4}]", AlarmIndex, SwitchBtnOnOff, AlarmingTime, AlarmingDate, AlarmingType);
	}
	#endregion GetInfos
}
