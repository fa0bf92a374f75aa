/*
 * Builds the main screen list and routes its events. Once the content database has loaded, it adds
 * one MainItem row per character under the table, collects those rows into mainList, and then
 * gives each active character an optional package row plus its content rows. Three coroutines run
 * in that order, handing off through two flags. The content rows shown for the SONG group depend
 * on a day-of-year rotation set by TxtInfo. Purchase, popup and call requests are passed to
 * contactsManager, and refresh, unzip and iCloud events go through mainList to every MainItem.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * @file MainManager.cs
 * * 
 * @date 2016-06-03
 */
public class MainManager : ContactsSubManager
{
	/// <summary>
	/// Compared with TxtInfo's vod_release_contents_type to choose how SetContentsItem filters SONG
	/// items; the last constant is a PlayerPrefs key.
	/// </summary>
	private const string VOD_CONTENTS_TYPE_ONLY = "ONLY";
	private const string VOD_CONTENTS_TYPE_MANY = "MANY";
	private const string VOD_CONTETNS_TYPE_RANGE = "RANGE";
	private const string VOD_IS_FULL_DAY_COUNT = "FULLDAYATTENDANCE";
	/**
	 * 메인 테이블.
	 *  
	 * @var UITable mainTable
	 */
	public UITable mainTable;

	/**
	 * 그리드 박스.
	 * MainItem.
	 *  
	 * @var GameObject mainItem
	 */
	public MainItem mainItem;

	/**
	 * 컨텐츠 아이템.
	 * * 
	 * @var GameObject mainContentsItem
	 */
	public MainContentsItem mainContentsItem;

	/**
	 * 패키지 아이템. 
	 * * 
	 * @var GameObject mainPackageItem
	 */
	public MainPackageItem mainPackageItem;

	/**
	 * 로프 이미지 로딩 여부.
	 *  
	 * @var bool ropeImageLoad
	 */
	public bool ropeImageLoad;
	
	/// <summary>
	/// Read from PlayerPrefs only in SetFriendList; GetVodOrder writes larger values to PlayerPrefs
	/// but not to this field, so a new value counts only after the next read.
	/// </summary>
	private int isFullDayAttendance;

	/**
	 * 메인 아이템 리스트.
	 *  
	 * @var List<MainItem> mainList
	 */
	public List<MainItem> mainList = new List<MainItem>();

	/**
	 * 초기화.
	 * * 
	 * @param  ContactsManager manager
	 * @return void
	 */
	public override void SetContactsManager(ContactsManager manager)
	{
		base.SetContactsManager(manager);
		
		SetFriendList();
	}
	
	/**
	 * 친구 리스트 설정.
	 * * 
	 * @return void
	 */
	private void SetFriendList()
	{
		// The "0" default covers a missing key; int.Parse throws if the stored string is not an
		// integer.
		isFullDayAttendance = int.Parse(PlayerPrefs.GetString(VOD_IS_FULL_DAY_COUNT,"0"));
		// These run at the same time but wait on isAddCharacterList and isSetCharacterList, so
		// rows are created, then collected, then filled.
		StartCoroutine(DelayedAddCharacterList());
		StartCoroutine(DelayedSetCharacterList());
		StartCoroutine(DelayedSetFriendList());
	}

	bool isAddCharacterList, isSetCharacterList;
	/**
	 * 지연 캐릭터 리스트 추가.
	 * * 
	 * @return IEnumerator
	 */
	private IEnumerator DelayedAddCharacterList()
	{
		while(!InstanceDB.Instance.IsContentsLoadEnd)
		{ 
			yield return null; 
		}
		List<CTPororoPhone> mainCharacters = InstanceDB.Instance.GetCharacterList();
		for(int i=0; i<mainCharacters.Count; i++)
		{
			Debug.Log("character :  " + mainCharacters[i].Id + " : " + mainCharacters.Count);
			GameObject main = NGUITools.AddChild(mainTable.gameObject, mainItem.gameObject);
			main.GetComponent<MainItem>().SetCharacter(mainCharacters[i], this);
			// The name is the 1-based index as two digits plus the Id; for example, i = 2 with Id
			// "song" gives "03.song".
			main.name = ((i+1).ToString("00.") + mainCharacters[i].Id);
		}
		isAddCharacterList = true;
	}

	/**
	 * 지연 캐릭터 리스트 설정.
	 * * 
	 * @return IEnumerator
	 */
	private IEnumerator DelayedSetCharacterList()
	{
		while(!InstanceDB.Instance.IsContentsLoadEnd)
		{ 
			yield return null; 
		}
		while (!isAddCharacterList) { yield return null; }

		// Collects every MainItem under the first UITable found, not just the ones added above.
		MainItem[] originList = gameObject.GetComponentInChildren<UITable>().GetComponentsInChildren<MainItem>();
		foreach (var item in originList)
		{
			mainList.Add(item);
		}

		isSetCharacterList = true;
	}

	/**
	 * 지연 친구 리스트 설정.
	 * * 
	 * @return IEnumerator
	 */
	private IEnumerator DelayedSetFriendList()
	{
		while(!InstanceDB.Instance.IsContentsLoadEnd)
		{ 
			yield return null; 
		}
		while (!isAddCharacterList) { yield return null; }
		while (!isSetCharacterList) { yield return null; }

		InstanceDB db = InstanceDB.Instance;
		foreach (MainItem item in mainList)
		{
			// Inactive characters get no package row and no contents rows.
			if (!item.gameObject.activeSelf)
			{
				continue;
			}

			// The package lookup and the contents lookup use the same key: "pororo" maps to
			// "SONG", and any other category maps to its upper-case form.
			Package pkg = db.GetPackage(item.TalkCategory == "pororo" ? "SONG" : item.TalkCategory.ToUpper());
			if (pkg != null) 
			{
				GameObject pkgItem = NGUITools.AddChild(item.tweenItem, mainContentsItem.gameObject);
				MainContentsItem contents = pkgItem.GetComponent<MainContentsItem>();
				// The package row is built from the content-row template; SetMainPackageInfo
				// places it at y = -25, above content rows that start at -180.
				contents.SetMainPackageInfo(this, pkg, item);
				item.AddContentsList(contents);
			}

			SetContentsItem(item, db);
		}

		// Runs after all rows exist, so the table lays out the final set.
		mainTable.Reposition();
	}

	private void SetContentsItem(MainItem item, InstanceDB db)
	{
		List<Contents> list = new List<Contents>();
		// A missing category returns before AppManager.IsContentsSetEnd is set.
		bool isHas = db.GetContents("pororoPhone").TryGetValue(item.TalkCategory == "pororo" ? "SONG" : item.TalkCategory.ToUpper(), out list);
		if (!isHas)
		{
			return;
		}

		// Each placed row moves 145 lower, so the third row sits at -470.
		float Yvector3 = -180f;
		int i = 0;

		// In RANGE mode, directCount counts the list positions passed, including skipped SONG
		// items; the range value is the count to stop at, and the flag marks that today's item was
		// reached.
		int ltrrangeContentsRangeVal = 0;
		int ltrrangeContentsRangeConut = 0;
		bool isContentsIdOrderIndex = false;

		int directCount = 0;

		foreach (CTPororoPhone pororoPhone in list)
		{
			//ONLY
			if(TxtInfo.Instance.vod_release_contents_type == VOD_CONTENTS_TYPE_ONLY && pororoPhone.GroupId == "SONG" && pororoPhone.Id != GetVodOrder(list.Count))
			{
				// ONLY mode keeps, out of the SONG items, just the one GetVodOrder picks; other
				// groups pass through.
				continue;
			}

			//RANGE
			if(TxtInfo.Instance.vod_release_contents_type == VOD_CONTETNS_TYPE_RANGE)
			{
				if(pororoPhone.GroupId == "SONG")
				{
					if(pororoPhone.Id == GetVodOrder(list.Count))
					{
						// For example, with 5 items, today's item at position 2 and a range of 2:
						// positions 0 and 1 are skipped, so the stop value is 2 + 2 = 4, and
						// positions 2 and 3 are placed before directCount reaches 4.
						ltrrangeContentsRangeVal = directCount + int.Parse(TxtInfo.Instance.vod_release_contents_range);
						isContentsIdOrderIndex = true;
					}
					else if(pororoPhone.GroupId == "SONG" && isContentsIdOrderIndex == false)
					{
						directCount++;
						continue;
					}
				}
			}
					
			directCount++;
			++i;
			GameObject main = NGUITools.AddChild(item.tweenItem, mainContentsItem.gameObject);
			MainContentsItem contents = main.GetComponent<MainContentsItem>();
			// i counts placed rows from 1; SetMainItemInfo divides it by 10 to get the row's load
			// delay.
			contents.SetMainItemInfo(pororoPhone, Yvector3, this, item, i);
			Yvector3 -= 150 - 5;
			item.AddContentsList(contents);

			if(isContentsIdOrderIndex == true && ltrrangeContentsRangeVal != 0)
			{
				//순서값 보다 더큰 수가 입력된 경우
				if(ltrrangeContentsRangeVal > list.Count)
				{
					// Wrap-around: with 5 items, today's item at position 3 and a range of 4, the
					// stop value is 7; after position 4, directCount is 5, so list[0] and list[1]
					// are appended, giving 3, 4, 0, 1.
					if(directCount + 1 > list.Count)
					{
						for(int j = 0; j < ltrrangeContentsRangeVal - list.Count; j ++ )
						{
							++directCount;
							GameObject pkItem = NGUITools.AddChild(item.tweenItem, mainContentsItem.gameObject);
							MainContentsItem packContents = pkItem.GetComponent<MainContentsItem>();
							// Wrapped rows take directCount rather than i as their delay value.
							packContents.SetMainItemInfo((CTPororoPhone)list[j], Yvector3, this, item, directCount);
							Yvector3 -= 150 - 5;
							item.AddContentsList(packContents);
						}
						
						break;
					}
				}
				else if(directCount == ltrrangeContentsRangeVal)
				{
					break;
				}
			}

			//MANY
			if(TxtInfo.Instance.vod_release_contents_type == VOD_CONTENTS_TYPE_MANY && pororoPhone.GroupId == "SONG" && pororoPhone.Id == GetVodOrder(list.Count))
			{
				// MANY mode places rows up to and including today's item, then stops.
				break;
			}
		}
		AppManager.IsContentsSetEnd = true;
	}

	private string GetVodOrder(int contListCount)
	{
		int currentDiffDay = GetDiffDay();
		// For example, day 40 with 12 items gives index 4 into vod_id_list.
		int currentDiffModValue = currentDiffDay % contListCount;

		string[] vodIdList = TxtInfo.Instance.vod_id_list.Split(",".ToCharArray());

		if(TxtInfo.Instance.vod_release_contents_type == VOD_CONTENTS_TYPE_MANY && isFullDayAttendance < currentDiffModValue)
		{
			// In MANY mode, a new higher index is saved and today's index is returned; if the
			// stored index is equal or higher, that stored index is returned instead.
			PlayerPrefs.SetString(VOD_IS_FULL_DAY_COUNT, "" + currentDiffModValue);
			PlayerPrefs.Save();
		}
		else if(TxtInfo.Instance.vod_release_contents_type == VOD_CONTENTS_TYPE_MANY && isFullDayAttendance >= currentDiffModValue)
		{
			return vodIdList[isFullDayAttendance];
		}

		return vodIdList[currentDiffModValue];

	}

	private int GetDiffDay()
	{
		string firstDay = System.DateTime.Now.ToString("yyyy") + "-01-01";
		string currentDay = System.DateTime.Now.ToString("yyyy-MM-dd");
		
		System.DateTime FirstDayType = System.DateTime.Parse(firstDay);
		System.DateTime CurrentDayType = System.DateTime.Parse(currentDay);
		
		System.TimeSpan diff = CurrentDayType - FirstDayType;
		
		// A 1-based day of the year: January 1 gives 1, February 1 gives 32.
		return diff.Days + 1;
	}

	/**
	 * 재갱신.
	 * * 
	 * @return void
	 */
	public override void Refresh()
	{
		foreach (MainItem item in mainList)
		{
			item.Refresh();
		}
	}

	/**
	 * 포포폰 재생.
	 * * 
	 * @param  CTPororoPhone character
	 * @return void
	 */
	public void PlayPororoPhone(CTPororoPhone character)
	{
		contactsManager.CallPororo(character);
	}

	/**
	 * 랜덤 재생.
	 * * 
	 * @param  CTPororoPhone character
	 * @return void
	 */
	public void RandomPlay(CTPororoPhone character)
	{
		CTPororoPhone pororoPhone = InstanceDB.Instance.GetRandomCharacter(character);
		Debug.Log(pororoPhone == null);
		if (pororoPhone == null)
		{
			// GetRandomCharacter returned no character, so a message is shown and no call is made.
			ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.PLEASE_DOWNLOAD_THE_DIALOGUES);
			return;
		}

		PlayPororoPhone(pororoPhone);
	}
	
	/**
	 * 포포폰 컨텐츠 구매 팝업 띄우기.
	 * * 
	 * @param  MainContentsItem mainContentsItem
	 * @param  CTPororoPhone pororoPhone
	 * @return void
	 */		
	public void OpenPororoContentsBuyPopup(MainContentsItem mainContentsItem, CTPororoPhone pororoPhone)
	{
          contactsManager.OpenPororoContentsBuyPopup(mainContentsItem, pororoPhone);
	}

	/**
	 * 포포폰 컨텐츠 구매.
	 * * 
	 * @param  CTPororoPhone pororoPhone
	 * @return void
	 */
	public void Purchase(CTPororoPhone pororoPhone)
	{
          contactsManager.Purchase(pororoPhone);
	}

	/**
	 * 다운로드.
	 * * 
	 * @param  Package package
	 * @return void
	 */
	public void download(Package package)
	{
	}

	/**
	 * 압축 해제 종료.
	 * * 
	 * @param  string id
	 * @return void
	 */
	public override void ZipEnd(string id)
	{
		foreach (MainItem item in mainList)
		{
			// Each MainItem passes success = true to every one of its rows, and each row checks
			// whether the id is its own.
			item.ZipEnd(id);
		}
	}

	/**
	 * 패키지 구입 팝업 열기.
	 * * 
	 * @param  Package pororoPkg
	 * @param  MainItem mainCategory
	 * @return void
	 */
	public void OpenContentsPackcageBuyPopup(Package pororoPkg, MainItem mainCategory)
	{
		contactsManager.OpenContentsPackageBuyPopup(pororoPkg, this, mainCategory);
	}

	/**
	 * 패키지 구입.
	 * * 
	 * @param  MainItem mainCategory
	 * @param  Package package
	 * @return void
	 */
	public void ContentsPackagePurchase(MainItem mainCategory, Package package)
	{
		contactsManager.ContentsPackagePurchase(mainCategory, package);
	}
	

	/**
	 * 포인트 구입 팝업 열기.
	 * * 
	 * @return void
	 */
	public void OpenPointPurchasePopup()
	{
		contactsManager.OpenPointPurchasePopup();
	}

	/**
	 * 결과 리뷰 프롬프트.
	 * * 
	 * @param  CTPororoPhone pororoPhone
	 * @return void
	 */
	public void OpenReviewInducePopup(CTPororoPhone pororoPhone)
	{
		contactsManager.openReviewInducePopup(pororoPhone);
	}

	/**
	 * 로프 ID 리턴.
	 * * 
	 * @param  string id
	 * @return string
	 */
	public string GetRopeId(string id)
	{
		// id must contain '_'; otherwise Substring gets -1 and throws. For example, "song_03"
		// gives the prefix "song".
		string stringId = id.Substring(0, id.IndexOf('_'));
		string ropeId = stringId + "_rope_" + (ropeImageLoad ? "1" : "2");
		// One toggle is shared by every caller, so successive ropes alternate between variants 1
		// and 2 across all rows.
		ropeImageLoad = !ropeImageLoad;

		return ropeId;
	}

	/**
	 * icloud 사용 해제 콜백.
	 * * 
	 * @param  string s
	 * @return void
	 */
	public override void NoUseIcloudEnd(string s)
	{
		foreach (MainItem item in mainList)
		{
			item.NoUseIcloudEnd(s);
		}
	}
}
