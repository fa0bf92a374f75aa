/*
 * The screen for choosing an alarm's content. On enable it fetches character data if needed, then
 * starts three coroutines chained by flags. The first adds an AlarmTypeItem per character once
 * characters and contents are loaded, and the second collects those items into mainList. The third
 * fills each item with AlarmContentsItem rows for contents whose file exists. Choosing a row
 * passes the content to AlarmAdd and returns to the add screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AlarmTypeManager : MoreSub 
{
	public UITable mainTable;
	public AlarmContentsItem alarmContentsItem;
	public AlarmTypeItem alarmTypeItem;
	public AlarmAdd alarmAdd;
	[HideInInspector]
	public bool ropeImageLoad;

	private bool isAddCharacterList;
	private bool isSetCharacterList;

	public List<AlarmTypeItem> mainList = new List<AlarmTypeItem>();

	public override void SetManager(MoreManager manager)
	{
		base.SetManager(manager);
	}

	private void OnEnable()
	{
		if( !InstanceDB.Instance.IsCharacterLoadSuccess )
		{
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiCharacter(), false, (string value) => 
			{
				// After a failed request nothing is built, and the list stays empty until the
				// screen is enabled again.
				if( value == string.Empty || value == "error" )
				{
					Debug.Log("network error :  GetApiCharacter");
				}
				else
				{
					JSONObject characterJsonData = new JSONObject(value);
					InstanceDB.Instance.SetCharacterData(characterJsonData);
					SetFriendList();
				}
			});
		}
		else
		{
			SetFriendList();
		}
		
	}

	private void SetFriendList()
	{
		StartCoroutine(DelayedAddCharacterList());
		StartCoroutine(DelayedSetCharacterList());
		StartCoroutine(DelayedSetContentsList());
	}

	private IEnumerator DelayedAddCharacterList()
	{
		while(!InstanceDB.Instance.IsCharacterLoadSuccess)
		{
			yield return null;
		}
		while(!InstanceDB.Instance.IsContentsLoadEnd )
		{
			yield return null;
		}

		List<CTPororoPhone> mainCharacters = InstanceDB.Instance.GetCharacterList();
		int alarmItemCount = mainTable.GetComponentsInChildren<AlarmTypeItem>().Length;

		for(int i = 0 ; i < mainCharacters.Count ; i ++)
		{
			// On the first enable mainList is empty, so every character gets a tile. Later enables
			// skip characters whose existing tile is active.
			if(mainList.Count > 0 && mainList[i].gameObject.activeSelf )
				continue;

			GameObject main = NGUITools.AddChild(mainTable.gameObject, alarmTypeItem.gameObject);
			main.GetComponent<AlarmTypeItem>().SetCharacter(mainCharacters[i], this);
		}
		isAddCharacterList = true;
	}

	private IEnumerator DelayedSetCharacterList()
	{
		while(!InstanceDB.Instance.IsContentsLoadEnd)
		{
			yield return null;
		}
		while(!isAddCharacterList)
		{
			yield return null;
		}
		
		// mainList is never cleared, so each enable appends the tiles again. pororoIDs in
		// SetContentsItem keeps repeated passes from adding rows twice.
		AlarmTypeItem[] originList = gameObject.GetComponentInChildren<UITable>().GetComponentsInChildren<AlarmTypeItem>();
		foreach(AlarmTypeItem mi in originList)
		{
			mainList.Add(mi);
		}

		isSetCharacterList = true;
	}

	private IEnumerator DelayedSetContentsList()
	{
		while(!isSetCharacterList)
		{
			yield return null;
		}

		InstanceDB db = InstanceDB.Instance;

		foreach( AlarmTypeItem item in mainList )
		{
			SetContentsItem(item, db);
		}

		mainTable.Reposition();
	}

	private void SetContentsItem(AlarmTypeItem item, InstanceDB db)
	{
		List<Contents> list = new List<Contents>();
		// Contents are grouped by upper-case category, and a category of "pororo" reads the "SONG"
		// group instead.
		bool resultBool = InstanceDB.Instance.GetContents("pororoPhone").TryGetValue(item.TalkCategory == "pororo" ? "SONG" : item.TalkCategory.ToUpper(), out list);
		if (!resultBool)
		{
			return;
		}
		float Yvector3 = 0f;
		foreach (CTPororoPhone con in list)
		{
			if (CalnovexConfig.IsExistFile(con) && CompareContentsId(con, item.pororoIDs))
			{
				GameObject entity = NGUITools.AddChild(item.tweenItem, alarmContentsItem.gameObject);
				entity.GetComponent<AlarmContentsItem>().SetContentsInfo(con, Yvector3, this);
				// Rows stack downward: the first at 0, then -150, then -300.
				Yvector3 -= 150;
				// Recording the id keeps this content from being added again on a later pass over
				// the same tile.
				item.pororoIDs.Add(con.Id);
			}
		}
	}
	
	private bool CompareContentsId(CTPororoPhone ctp, List<string> arg)
	{
		// An empty list lets any content through; otherwise content passes only if its id is
		// absent.
		if(arg.Count <= 0)
		{
			return true;
		}
		foreach (string id in arg)
		{
			if (id == ctp.Id)
			{
				return false;
			}
		}
		return true;
	}

	public void SetContentsName(CTPororoPhone pororoPhone)
	{
		alarmAdd.SetAlarmType(pororoPhone);
		alarmAdd.SetAlarmIcon(pororoPhone.SubType);
	}

	public void BackMenu()
	{
		Back();
	}

	/// <summary>
	/// Back from here returns to the alarm add screen, not the main menu.
	/// </summary>
	protected override void Back()
	{
		moreManager.OpenMoreSub(MoreType.AlarmAdd);
	}
}
