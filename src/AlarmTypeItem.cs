/*
 * The header tile for one character in the alarm type list. SetCharacter sets TalkCategory to the
 * upper-cased character id. OnEnable's coroutine waits a frame at a time until that happens, then
 * loads the character image and plus-button sprites. The manager adds content rows under tweenItem
 * and records their ids in pororoIDs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlarmTypeItem : MonoBehaviour 
{
	public UISprite plusBackground;
	public UISprite plusBtn;
	public UITexture background;
	public GameObject tweenItem;
	private string talkCategory;
	protected int				gridChangeFlag;
	protected CTPororoPhone	character;
	private AlarmTypeManager alarmTypeManager;
	private bool isLoadedAlarmtype;
	public List<string> pororoIDs = new List<string>();

	public string TalkCategory
	{
		set
		{
			talkCategory = value;
		}
		get
		{
			return talkCategory;
		}
	}

	private void OnEnable()
	{
		StartCoroutine(SetItemBackGround());
	}

	public void SetCharacter(CTPororoPhone character, AlarmTypeManager alarmTypeManager)
	{
		this.character = character;
		this.alarmTypeManager = alarmTypeManager;
		talkCategory = character.Id.ToUpper();
		isLoadedAlarmtype = true;
	}

	private IEnumerator SetItemBackGround()
	{
		while(!isLoadedAlarmtype)
		{
			yield return null;
		}
		Util.SetWebTexture(background, character.ColorImage);
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), plusBackground, "bt_more_0");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), plusBtn, "bt_more");
		yield return null;
	}
}
