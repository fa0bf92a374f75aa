/*
 * Drives the page for creating or editing one alarm, holding the chosen content type, weekdays,
 * time and icon, and saves them to PlayerPrefs. SetInfos prepares a new alarm with defaults, while
 * SetAlarmInfos loads an existing AlarmInfo and switches to edit mode. One of the two must run
 * before Save, since both hand this page to the week toggles and set alarmSetup. Weekday choices
 * live only in the sprite names of the week items, where "_on" marks a selected day, and the time
 * is read back from the hour and minute sprite names. Save joins six fields with '^' under the key
 * alarmInfo_N, updates or adds a list item, then returns to the setup page.
 */
using UnityEngine;
using System.Collections.Generic;

public class AlarmAdd : MoreSub {
	/// <summary>
	/// Separator between weekday codes in the week string, e.g. "MON,WED".
	/// </summary>
	private const string div = ",";
	
	private const string DEFAULT_ALARM_TYPE = "daily_4_1";
	private const string DEFAULT_ALARM_ICON = "daily";
	private const string DEFAULT_ALARM_TIME = "8:00";
	private const string DEFAULT_ALARM_AMPM = "am";
	
	
	
	
	private const string DEFAULT_ALARM_WEEK = "MON";
	/// <summary>
	/// GetAlarmOnOff returns this constant, so every saved alarm is stored as on.
	/// </summary>
	private const string DEFAULT_ALARM_ONOFF = "true";


	public UISprite amPm;

	public UISprite hoursSprite;
	public UISprite minutesSprite;


	public UISprite	receiveInfo;

	public UISprite weekInfo;
	public UISprite weekBackground;

	public UILabel type;

	public UIGrid alarmSetupGrid;

	public AlarmTimeItem alarmTimeItem;

	public GameObject alarmItem;
	
	public List<AlarmWeekItem> week;
	
	/// <summary>
	/// Owning setup page; Save refreshes its list through AlarmGridReposition, so this must be set
	/// by SetInfos or SetAlarmInfos first.
	/// </summary>
	AlarmSetup alarmSetup;

	public UITexture alarmTypeBackGround;

	public string alarmType;
	public string alarmWeek;
	public string alarmAmPm;
	public string alarmTime;
	public string hours;
	public string minutes;
	public string alarmOnOff;
	public string alarmInfoText;
	public string alarmIcon;
	
	WeekType weektype;
	/// <summary>
	/// Storage slot that is reused when editMode is true; new alarms take their index from
	/// GetAlarmingIndex instead.
	/// </summary>
	public int alarmIndex;
	public bool editMode;
	
	AlarmInfo alarmInfo;
	
	/// <summary>
	/// List item being edited; in edit mode Save updates it in place instead of adding a new child
	/// to the grid.
	/// </summary>
	GameObject alarmObj;

	void OnEnable() {
		Util.SetSprite (AtlasConfig.Instance.AsAlarm, weekInfo, "alarm_week");
		Util.SetSprite (Resources.Load<UIAtlas> ("Atlas/Alarm"), weekBackground, "alarm_bg_week");
		
		foreach(AlarmWeekItem i in week) {
			i.GetComponent<UISprite>().atlas = AtlasConfig.Instance.AsAlarm;
		}
		
		amPm.atlas = Resources.Load<UIAtlas>("Atlas/Alarm");
		Util.SetSprite (AtlasConfig.Instance.AsAlarm, receiveInfo, "alarm_select");
	}
	
	public void SetInfos(AlarmSetup alarmSetup) {
		this.alarmSetup = alarmSetup;
		foreach(AlarmWeekItem i in week) {
			i.SetManager(this);
		}
		
		// SetAlarmType leaves alarmType unchanged when the contents lookup returns null, so the
		// default id is assigned explicitly afterwards.
		SetAlarmType (DEFAULT_ALARM_TYPE);
		alarmType = DEFAULT_ALARM_TYPE;
		alarmIcon = DEFAULT_ALARM_ICON;

		// Only Monday starts selected for a new alarm.
		SetWeek(DEFAULT_ALARM_WEEK);

		SetTime(DEFAULT_ALARM_AMPM, DEFAULT_ALARM_TIME);
		alarmTimeItem.SetAlarmAdd (this);
		
		Debug.Log ("weekSetting page");
		
		editMode = false;
	
	}
	
	public void SetAlarmInfos(GameObject obj, AlarmSetup alarmSetup, AlarmInfo alarmInfo) {
		Debug.Log (obj);
		Debug.Log ("SETALARMINFOS");
		alarmObj = obj;
		
		this.alarmSetup = alarmSetup;
		foreach(AlarmWeekItem i in week) {
			i.SetManager(this);
		}
		
		Debug.Log (alarmInfo.AlarmingTime);
		
		this.alarmInfo = alarmInfo;
		
		SetAlarmType( alarmInfo.AlarmingType);
		
		SetWeek(alarmInfo.AlarmingDate);
		
		alarmIcon = alarmInfo.AlarmingIcon;
		
		alarmIndex = alarmInfo.AlarmIndex;

		// In edit mode the time sprites are filled by AlarmTimeItem from the stored AlarmInfo, not
		// by SetTime.
		alarmTimeItem.SetEditAlarmAdd(alarmInfo.AlarmingAmPm, alarmInfo, this);
		Debug.Log ("alarmIndex1 : " + alarmIndex);
		editMode = true;
	}

	public void Save() {
		string time = GetAlarmTime();
		
		string onoff = GetAlarmOnOff();
		
		string type = GetAlarmType();
		
		string alarmWeek = GetWeek();
		
		string amPm = GetAlarmAmPm();
		
		string icon = GetAlarmIcon();
		
		int index = editMode? alarmIndex : GetAlarmingIndex();
		
		Debug.Log("ALARMTIME : " + time + ", alarmOnOff : " + onoff + ", alarmIndex : " + index + ", alarmType : " + type+ ", alarmWeek : " + alarmWeek + ", alarmIcon : " + icon);
		// Any empty field aborts the save silently. For example, with no weekday selected GetWeek
		// returns an empty string and nothing is stored.
		if(onoff == string.Empty || type == string.Empty || time == string.Empty || alarmWeek == string.Empty || amPm == string.Empty || icon == string.Empty) {
			return;
		}
		
		Debug.Log("alarmInfo_" + index);
		Debug.Log(onoff + "^" + type + "^" + time + "^" + amPm + "^" + alarmWeek + "^" + icon);
		
		// The layout is onoff^type^time^ampm^week^icon. For example,
		// "true^daily_4_1^08:30^am^MON^daily" is stored when the hour sprite ends in _08 and the
		// minute sprite in _30.
		PlayerPrefs.SetString("alarmInfo_" + index, onoff + "^" + type + "^" + time + "^" + amPm + "^" + alarmWeek + "^" + icon);
		string test = PlayerPrefs.GetString("alarmInfo_" + index);
		
		Debug.Log ("SUCCESS ALARMINFO");
		
		GameObject o = null;
		if(!editMode) {
			// A new alarm gets a fresh AlarmItem instance under the setup grid.
			o = NGUITools.AddChild(alarmSetupGrid.gameObject, alarmItem);
		} else {
			o = alarmObj;
		}
		
		Debug.Log (o);
		Debug.Log (alarmSetup);
		o.GetComponent<AlarmItem>().SetInfos(alarmSetup, new AlarmInfo(onoff, type, time, amPm, alarmWeek, index, icon));
		
		Back();
		AlarmGridReposition();
	}
	
	string GetUIAlarmType(string alarmType) {
		Contents c = InstanceDB.Instance.GetPhoneContents(alarmType);
		
		return c.Title;
	}

	/// <summary>
	/// Overridden so that leaving this page opens the AlarmSetup page.
	/// </summary>
	protected override void Back() {
		moreManager.OpenMoreSub(MoreType.AlarmSetup);
	}
	
	void SetContents() {
		moreManager.OpenMoreSub(MoreType.AlarmType);
	}

	public void SetAlarmType(string path) {
		if(path == null || path == string.Empty) {
			return;
		}

		// The cast expects the lookup to yield a CTPororoPhone or null. On null, a placeholder
		// image from the cache folder is shown and alarmType keeps its previous value.
		CTPororoPhone ctPororoPhone = (CTPororoPhone)InstanceDB.Instance.GetPhoneContents(path);
		
		if(ctPororoPhone == null) {
			SetContentsItem(CalnovexConfig.CacheFolder + "non_contents.png");
		} else {
			alarmType = ctPororoPhone.Id;
			SetContentsItem(ctPororoPhone.ColorImage);
		}
	}

	public void SetAlarmType(CTPororoPhone pororoPhone) {

		alarmType = pororoPhone.Id;
		SetContentsItem (pororoPhone.ColorImage);
	}

	public string GetAlarmType() {
		return alarmType;
	}
	
	string GetAlarmOnOff() {
		return DEFAULT_ALARM_ONOFF;
	}
	
	/// <summary>
	/// Toggles one weekday. If the matching item's sprite name ends in "_on" (the text from its
	/// last '_' to the end), that suffix is removed; otherwise "_on" is appended. For example,
	/// "x_on" becomes "x" and "x" becomes "x_on".
	/// </summary>
	public void SetWeek(WeekType weekType) {
		foreach(AlarmWeekItem i in week) {
			if(weekType == i.GetWeekType()) {
				if(i.GetComponent<UISprite>().spriteName.Substring(i.GetComponent<UISprite>().spriteName.LastIndexOf('_'), i.GetComponent<UISprite>().spriteName.Length - i.GetComponent<UISprite>().spriteName.LastIndexOf('_')) == "_on") {
					i.GetComponent<UISprite>().spriteName = i.GetComponent<UISprite>().spriteName.Substring(0, i.GetComponent<UISprite>().spriteName.LastIndexOf('_'));
				} else {
					i.GetComponent<UISprite>().spriteName = i.GetComponent<UISprite>().spriteName + "_on";
				}
				
				Debug.Log(i.GetComponent<UISprite>().spriteName);
			}
		}
	}
	
	/// <summary>
	/// Builds the comma-separated list of selected days in the order of the week list. For example,
	/// with Monday and Friday selected it returns "MON,FRI"; with none selected it returns an empty
	/// string.
	/// </summary>
	public string GetWeek() {
		string alarmWeek = string.Empty;
		foreach(AlarmWeekItem i in week) {

			
			
			// A sprite name containing "_on" anywhere counts as selected, not only a trailing
			// suffix.
			if (i.GetComponent<UISprite>().spriteName.IndexOf("_on") >= 0) {
				
				if (i.GetWeekType() == WeekType.MON) {
					alarmWeek = AddWeek (alarmWeek, DEFAULT_ALARM_WEEK);
				} else if (i.GetWeekType() == WeekType.TUE) {
					alarmWeek = AddWeek (alarmWeek, "TUE");
				} else if (i.GetWeekType() == WeekType.WED) {
					alarmWeek = AddWeek (alarmWeek, "WED");
				} else if (i.GetWeekType() == WeekType.THU) {
					alarmWeek = AddWeek (alarmWeek, "THU");
				} else if (i.GetWeekType() == WeekType.FRI) {
					alarmWeek = AddWeek (alarmWeek, "FRI");
				} else if (i.GetWeekType() == WeekType.SAT) {
					alarmWeek = AddWeek (alarmWeek, "SAT");
				} else if (i.GetWeekType() == WeekType.SUN) {
					alarmWeek = AddWeek (alarmWeek, "SUN");
				} else {
					// Week types outside MON to SUN add nothing, because AddWeek ignores an empty
					// code.
					alarmWeek = AddWeek (alarmWeek, string.Empty);
				}
			}

		}
		return alarmWeek;
	}
	
	/// <summary>
	/// Sets every weekday item from a stored week string. Each sprite is reset to its name without
	/// "_on", then suffixed again if that item's own day code appears in alarmWeek. For example,
	/// "MON,WED" lights only the Monday and Wednesday items.
	/// </summary>
	public void SetWeek(string alarmWeek) {
		foreach(AlarmWeekItem i in week) {
			UISprite sprite = i.GetComponent<UISprite>();
			
			
			// Replace removes every "_on" occurrence, so repeated calls do not stack suffixes.
			string spriteOriginName = sprite.spriteName.Replace("_on", string.Empty);
			string spriteResultName = spriteOriginName;
			
			if (IsCheckDate (i, WeekType.MON, alarmWeek)) {
				spriteResultName = spriteOriginName + "_on";
			} else if (IsCheckDate (i, WeekType.TUE, alarmWeek)) {
				spriteResultName = spriteOriginName + "_on";
			} else if (IsCheckDate (i, WeekType.WED, alarmWeek)) {
				spriteResultName = spriteOriginName + "_on";
			} else if (IsCheckDate (i, WeekType.THU, alarmWeek)) {
				spriteResultName = spriteOriginName + "_on";
			} else if (IsCheckDate (i, WeekType.FRI, alarmWeek)) {
				spriteResultName = spriteOriginName + "_on";
			} else if (IsCheckDate (i, WeekType.SAT, alarmWeek)) {
				spriteResultName = spriteOriginName + "_on";
			} else if (IsCheckDate (i, WeekType.SUN, alarmWeek)) {
				spriteResultName = spriteOriginName + "_on";
			}

			
			Util.SetSprite (AtlasConfig.Instance.AsAlarm, sprite, spriteResultName);
		}
	}

	bool IsCheckDate(AlarmWeekItem awi, WeekType weekType, string alarmWeek) {
		// This is a plain substring match on the enum name, so alarmWeek only needs to contain,
		// say, "TUE" somewhere, whatever the separators.
		return awi.GetWeekType() == weekType && alarmWeek.IndexOf(weekType.ToString()) >= 0;
	}
	
	/// <summary>
	/// Appends a code using the comma separator: ("", "MON") gives "MON" and ("MON", "WED") gives
	/// "MON,WED". An empty code returns origin unchanged.
	/// </summary>
	string AddWeek(string origin, string weekStr) {
		if(weekStr == string.Empty) {
			return origin;
		}
		
		if(origin == string.Empty) {
			origin += weekStr;
		} else {
			origin += div + weekStr;
		}
		
		return origin;
	}
	
	/// <summary>
	/// Returns the public field, which GetWeek does not update; Save builds the week from the
	/// sprites instead.
	/// </summary>
	public string GetAlarmWeek () {
		Debug.Log ("alarmWeek : " + alarmWeek);
		return alarmWeek;
	}
	
	public string GetAlarmTime() {
		return GetTimeText();
	}
	
	/// <summary>
	/// Takes the text after the last underscore of each sprite name, e.g. "bt_alarm_2_08" and
	/// "bt_alarm_3_30" give "08:30".
	/// </summary>
	string GetTimeText() {
		string hours = this.hoursSprite.spriteName;
		string minutes = this.minutesSprite.spriteName;

		return  hours.Substring(hours.LastIndexOf("_") + 1) + ":" + minutes.Substring(minutes.LastIndexOf("_") + 1);
	}
	
	public string GetAlarmAmPm() {
		// Any sprite name other than the am sprite counts as pm.
		return this.amPm.spriteName == "bt_alarm_1_am" ? DEFAULT_ALARM_AMPM : "pm";
	}
	
	/// <summary>
	/// Walks the keys alarmInfo_0, alarmInfo_1 and so on, moving past every record whose first six
	/// '^' parts are all nonempty. It returns the index where that test stops holding.
	/// </summary>
	int GetAlarmingIndex() {
		Debug.Log ("SETALARMINGINDEX");
		int index = 0;
		while(true) {
			alarmInfoText = PlayerPrefs.GetString ("alarmInfo_" + index, string.Empty);
			Debug.Log(alarmInfoText);
			string[] alarmInfoTexts = alarmInfoText.Split('^');
			
			if(alarmInfoTexts.Length <= 0) {
				return index;
			}
			
			if(alarmInfoTexts[0] == string.Empty || alarmInfoTexts[1] == string.Empty || alarmInfoTexts[2] == string.Empty 
				|| alarmInfoTexts[3] == string.Empty || alarmInfoTexts[4] == string.Empty || alarmInfoTexts[5] == string.Empty) {
				return index;
			}
			index ++;
		}
	}
	
	void AlarmGridReposition() {
		alarmSetup.AlarmListReposition(null);
	}

	void SetContentsItem(string imagePath) {
		// The texture arrives through a callback, so the background may change after this method
		// has returned.
		Util.GetCacheImage(imagePath, delegate (Texture value) {
			alarmTypeBackGround.mainTexture = value;
			Util.SetImage(alarmTypeBackGround);
			alarmTypeBackGround.MakePixelPerfect();
		});
	}
	
	public void SetHours(string text) {
		hours = text;
	}
	
	public void SetMinutes(string text) {
		minutes = text;
	}
	
	/// <summary>
	/// Shows a time such as "8:00" with "am". The am/pm sprite gets the suffix "am", and an hour
	/// below 10 is zero-padded, so 8 becomes "08" for the hour sprite. The minutes "00" are used as
	/// written.
	/// </summary>
	void SetTime(string alarmingAmPm, string alarmingTime) {
		string[] times = alarmingTime.Split(':');
		
		Util.SetSprite (Resources.Load <UIAtlas> ("Atlas/Alarm"), amPm, "bt_alarm_1_" + alarmingAmPm);
		
		int hours = int.Parse(times[0]);
		
		string hourStr = string.Empty;
		
		if(hours < 10) {
			hourStr = "0" + hours.ToString();
		}
		Util.SetSprite (Resources.Load <UIAtlas> ("Atlas/Alarm"), hoursSprite, "bt_alarm_2_" + hourStr);
		
		Debug.Log(hoursSprite.spriteName + ":" + hourStr);
		
		Util.SetSprite (Resources.Load <UIAtlas> ("Atlas/Alarm"), minutesSprite, "bt_alarm_3_" + times[1]);
		
		// The fields keep the text as written, e.g. "8" and "00", not the padded hour.
		this.hours = times[0];
		minutes = times[1];
	}
	
	public void SetAlarmIcon(string subType) {
		alarmIcon = subType;
	}
	
	public string GetAlarmIcon() {
		return alarmIcon;
	}
}
