/*
 * Decides whether the subscription event popup should show. It combines a reset mode, a first-call
 * flag and an interval count set from outside with a daily counter and a date kept in PlayerPrefs.
 */
using System;
using UnityEngine;

public class SubsEventManager : MonoBehaviour {

	static string resetPoint = string.Empty;
	static string firstCall = "n";
	static int count;
	static int callCount;

	private const string VOD_TODAY_COUNT = "vod_today_count";
	private const string VOD_LAST_DATE = "vod_last_date";

	public static string ResetPoint {
		set {
			resetPoint = value;
		}
	}
	public static int Count {
		get {
			return count;
		}
		set {
			count = value;
		}
	}
	public static string FirstCall {
		set {
			firstCall = value;
		}
	}
	public static int TodayCount{
		get { return PlayerPrefs.GetInt (VOD_TODAY_COUNT, 0);}
		set 
		{ 
			PlayerPrefs.SetInt (VOD_TODAY_COUNT, value);
			PlayerPrefs.GetInt(VOD_TODAY_COUNT);
		}
	}

	public static string LastDate
	{
		get { return PlayerPrefs.GetString (VOD_LAST_DATE, string.Empty);}
		set 
		{ 
			PlayerPrefs.SetString (VOD_LAST_DATE, value);
			PlayerPrefs.GetString(VOD_LAST_DATE);
		}
	}

	/// <summary>
	/// Reading this property has side effects: it increases callCount and, in day mode, the stored
	/// daily count.
	/// </summary>
	public static bool IsOpenPopup{
		get {
			if (AppData.IsOfflineMode) 
			{
				return false;
			}

			string today = DateTime.Now.ToString ("yyyyMMdd");
			callCount++;

			// Example with count 3 in day mode: the first read on a new day returns true and sets
			// TodayCount to 1; later reads give 2 false, 3 true, 4 and 5 false, 6 true.
			if (resetPoint == "day") {
				if (LastDate != today) {
					
					LastDate = today;
					TodayCount = 1;
					
					return true;
				} else {
					TodayCount++;
					callCount = TodayCount;
				}
			} else if (resetPoint == "start" && firstCall == "y" && callCount == 1) {
				return true;
			}
				
			// A count of 0 switches off the interval rule, which also avoids the modulo by zero.
			if (count != 0) {
				if (callCount >= count && callCount % count == 0) {

					return true;
				}
			}

			return false;
		}
	}
}
