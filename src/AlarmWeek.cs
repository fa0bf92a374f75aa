/*
 * The base for weekday buttons, holding the day's WeekType and the AlarmAdd screen it reports to.
 */
using UnityEngine;

public class AlarmWeek : MonoBehaviour
{
	public WeekType weekType;
	protected AlarmAdd alarmAdd;
	
	public virtual void SetManager(AlarmAdd alarmAdd)
	{
		this.alarmAdd = alarmAdd;
	}
}
