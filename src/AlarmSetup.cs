/*
 * The alarm list screen. Start rebuilds the list from consecutive alarmInfo_N preferences. It
 * stops at the first slot that is missing or has an empty field, adding one AlarmItem row per slot
 * before that. EditAlarm toggles edit mode and mirrors it in the EditIndecator preference, which
 * AlarmItem reads before deleting. Adding or editing leaves edit mode first and opens the AlarmAdd
 * screen through moreManager. Deletions come back through AlarmListReposition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary> Manages the grid of alarm items.</summary>
public class AlarmSetup : MoreSub 
{
	public GameObject 	alarmItem;
	public UIDraggablePanel dragPanel;
	public UIGrid		grid;
	public UISprite 	addBtn;
	public UISprite		editBtn;
	public UISprite barAlarm;
	[HideInInspector]
	public AlarmAdd		alarmAdd;
	public GameObject	editMode;
	private bool EditIndicator=false;
	private	int		prefIndex;
	private string alarmInfo = string.Empty;
	private string alarmOnOff = string.Empty;
	private string alarmingTime = string.Empty;
	private string alarmingAmPm = string.Empty;
	private string alarmingDate = string.Empty;
	private string alarmingType = string.Empty;

	private void OnEnable()
	{
		grid.Reposition();
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, addBtn, "bt_alarm_add");
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, editBtn, "bt_alarm_edit");
		Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, barAlarm, "bar_contents");
	}
	
	#region START, EDIT
	private void Start()
	{
		// Edit mode starts off on each load, so a "true" persisted in PlayerPrefs cannot enable
		// deletes.
		PlayerPrefs.SetString("EditIndecator", "false");
		PlayerPrefs.GetString("EditIndecator");
		while(true)
		{
			alarmInfo = PlayerPrefs.GetString("alarmInfo_"+prefIndex.ToString(), string.Empty);
			string[] Alarms = alarmInfo.Split("^"[0]);
			
			Debug.Log(Alarms.Length.ToString() + ":" + alarmInfo);
			// A missing key splits into a single empty field, so Alarms[0] is empty and the
			// short-circuit stops before any higher index is read.
			if(Alarms[0] == string.Empty || Alarms[1] == string.Empty ||  Alarms[2]== string.Empty ||  Alarms[3] == string.Empty || Alarms[4] == string.Empty || Alarms[5] ==string.Empty)
				break;
				
			GameObject entity = NGUITools.AddChild(grid.gameObject, alarmItem);
			entity.GetComponent<AlarmItem>().SetInfos(this, new AlarmInfo(Alarms[0], Alarms[1], Alarms[2], Alarms[3], Alarms[4], prefIndex, Alarms[5]));
			// prefIndex ends one past the last loaded slot.
			prefIndex ++;
		}
		
	}

	public void CloseEditAlarm()
	{
		EditAlarm();
	}


	#region EDIT
	private void EditAlarm()
	{
		int gridSize = grid.GetComponentsInChildren<AlarmItem>().Length;
		Debug.Log("gridSize : " + gridSize);
		// With no rows, edit mode is forced off. The message appears only if the button was in its
		// normal state, that is, when entering edit mode was attempted.
		if(gridSize == 0)
		{
			if(editBtn.spriteName == "bt_alarm_edit")
			{
				ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.NO_EDIT_CONVERSATION);
			}
			editBtn.spriteName = "bt_alarm_edit";
			EditIndicator = false;
			PlayerPrefs.SetString("EditIndecator", "false");
			NGUITools.SetActive(editMode, false);
			return;
		}
		// The sprite is chosen from the old state before it flips, so the button shows "done"
		// while editing.
		editBtn.spriteName = EditIndicator ? "bt_alarm_edit" : "bt_alarm_done" ; 
		EditIndicator = !EditIndicator;
		// The flag is stored in lowercase because AlarmItem compares against "true".
		PlayerPrefs.SetString("EditIndecator", EditIndicator.ToString().ToLower());
		PlayerPrefs.GetString("EditIndecator");
		
		SetEditModeForItem();
		NGUITools.SetActive(editMode, EditIndicator);
	}

	private void SetEditModeForItem()
	{
		foreach (AlarmItem item in grid.GetComponentsInChildren<AlarmItem>())
		{
			item.SetEditMode(EditIndicator);
		}
	}
	#endregion EDIT
	
	#endregion START, EDIT
	
	#region INSERT ALARM
	private void AddAlarm()
	{
		if(EditIndicator)
		{
			EditAlarm();
		}
		moreManager.OpenMoreSub(MoreType.AlarmAdd);
		alarmAdd.SetInfos(this);
	}

	private void AddAlarmWithContents(GameObject alarmObj, AlarmInfo alarmInfo)
	{
		if(EditIndicator)
		{
			EditAlarm();
		}
		Debug.Log("AAA");
		moreManager.OpenMoreSub(MoreType.AlarmAdd);
		alarmAdd.SetAlarmInfos(alarmObj, this, alarmInfo);
	}
	
	public void OpenAlarmAdd(GameObject alarmObj, AlarmInfo alarmInfo)
	{
		AddAlarmWithContents(alarmObj, alarmInfo);
	}
	#endregion INSERT ALARM
	
	public override void SetManager(MoreManager moreManager)
	{
		this.moreManager = moreManager;
	}
	
	/// <summary>
	/// Leaving the screen turns edit mode off first.
	/// </summary>
	protected override void Back()
	{
		if(EditIndicator)
			EditAlarm();
		moreManager.OpenMoreSub(MoreType.Main);
	}
	
	#region POSITION_CHANGE
	public void AlarmListReposition(GameObject deleteItem)
	{
		Debug.Log("ALARM LIST REPOSION");
		StartCoroutine(DeleteAndRepostion(deleteItem));
	}
	
	private IEnumerator DeleteAndRepostion(GameObject deleteItem)
	{
		if(deleteItem != null)
		{
			Destroy(deleteItem);
		}
		// Destroy takes effect at the end of the frame. Waiting one frame keeps the deleted row
		// out of the reposition.
		yield return null;
		grid.repositionNow = true;
		grid.Reposition();
		Resources.UnloadUnusedAssets();
	}
	#endregion
}
