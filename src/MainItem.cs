using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * @file MainItem.cs
 * * 
 * @date 2016-06-03
 */
public class MainItem : MonoBehaviour
{
	/**
	 * 캐릭터 배경 이미지.
	 *  
	 * @var UITexture charatcerBg
	 */
	public UITexture characterBg;
	
	/**
	 * 통화 버튼.
	 *  
	 * @var UISprite playBtn
	 */	
	public UISprite playBtn;
	
	/**
	 * 통화 버튼 백그라운드.
	 *  
	 * @var UISprite playBtnBg
	 */		
	public UISprite playBtnBg;
	
	/**
	 * 더보기 버튼.
	 *  
	 * @var UISprite plusBtn
	 */		
	public UISprite plusBtn;
	
	/**
	 * 더보기 버튼 백그라운드.
	 *  
	 * @var UISprite plusBtnBg
	 */		
	public UISprite plusBtnBg;
	
	/**
	 * 애니메이션 적용 게임오브젝트.
	 *  
	 * @var GameObject tweenItem
	 */		
	public GameObject tweenItem;

	/**
	 * 캐릭터 이름.
	 *  
	 * @var string talkCategory
	 */
	private string talkCategory;	
	
	/**
	 * 그리드 분류 번호.
	 *  
	 * @var int gridChangeFlag
	 */	
	protected int gridChangeFlag;
	
	/**
	 * 콘텐츠 팩.
	 *  
	 * @var List<string> contentPack
	 */		
	private List<string> contentPack;
	
	/**
	 * 컨텐츠.
	 *  
	 * @var CTPororoPhone pororoPhone
	 */		
	private CTPororoPhone pororoPhone;
	
	/**
	 * 컨텐츠 리스트.
	 *  
	 * @var List<MainContentsItem> contentsList
	 */		
	public List<MainContentsItem> contentsList = new List<MainContentsItem>();
	
	/**
	 * 메인 매니저.
	 *  
	 * @var MainManager mainManager
	 */		
	private MainManager mainManager;

	/**
	 * 초기화 여부.
	 *  
	 * @var bool isInitMainItem
	 */
	private bool isInitMainItem;

	/**
	 * 캐릭터 이름 리턴
	 * * 
	 * @return string
	 */
	public string TalkCategory
	{
		get { return talkCategory; }
		set { talkCategory = value; }
	}

	/**
	 * 캐릭터 설정.
	 * * 
	 * @param  CTPororoPhone pororoPhone
	 * @param  MainManager mainManager
	 * @return void
	 */
	public void SetCharacter(CTPororoPhone pororoPhone, MainManager mainManager)
	{
		this.pororoPhone = pororoPhone;
		this.mainManager = mainManager;
		TalkCategory = pororoPhone.Id.ToUpper();
		
		isInitMainItem = true;
	}
	
	/**
	 * 초기화.
	 * * 
	 * @return void
	 */	
	void Awake()
	{
		StartCoroutine(SetItemBackGround());
	}

	/**
	 * 컨텐츠 리스트 추가.
	 * * 
	 * @param  MainContentsItem contents - 추가할 컨텐츠
	 * @return void
	 */
	public void AddContentsList(MainContentsItem contents)
	{
		// Duplicate rows are ignored, so broadcasts below reach each item only once.
		if (contentsList.Contains(contents))
		{
			return;
		}
		
		contentsList.Add(contents);		
	}

	/**
	 * 다운로드.
	 * * 
	 * @param  Package package
	 * @return void
	 */
	public void Download(Package package)
	{
		// contentPack is filled only by IsAllContentsExist, so until that has run this method
		// downloads nothing.
		foreach (MainContentsItem contents in contentsList)
		{
			if (contentPack != null && contents.PororoPhone != null)
			{
				// Each id in the pack that matches this item starts a download; an id listed twice
				// starts it twice.
				foreach (string name in contentPack)
				{
					if (contents.PororoPhone.Id == name)
					{
						contents.Download(package);
					}
				}
			}
		}
	}
	
	/**
	 * 다운로드 취소.
	 * * 
	 * @param  Package package
	 * @return void
	 */
	public void DownloadCancel(Package package)
	{
		StartCoroutine(DownloadCancelAll(package));
	}

	/**
	 * 전체 다운로드 취소.
	 * * 
	 * @param  Package package
	 * @return IEnumerator
	 */
	IEnumerator DownloadCancelAll(Package package)
	{
		// Same matching as Download; the coroutine only yields once, after every cancel has been
		// issued.
		foreach (MainContentsItem contents in contentsList)
		{
			if (contentPack != null && contents.PororoPhone != null)
			{
				foreach (string name in contentPack)
				{
					if (contents.PororoPhone.Id == name)
					{
						contents.DownloadCancel();
					}
				}
			}
		}
		yield return null;
	}
	
	/**
	 * 다운로드 중인지 여부.
	 * * 
	 * @return bool
	 */	
	public bool IsDownloading()
	{
		foreach (MainContentsItem contents in contentsList)
		{
			if (contents.IsDownloading())
			{
				if (contents.PororoPhone != null)
					Debug.Log("!!!!" + contents.PororoPhone.Id);
				return true;
			}
		}
		
		return false;
	}
	
	/**
	 * 컨텐츠 파일 여부.
	 * * 
	 * @return bool
	 */		
	public bool IsAllContentsExist()
	{
		foreach (MainContentsItem contents in contentsList)
		{
			// A package row sets contentPack from its package, and later rows in the same loop are
			// checked against it; the last package seen wins.
			if (contents.PororoPkg != null)
			{
				contentPack = contents.PororoPkg.ContentsPacks;
			}
			
			// Reports false only when a pack member is missing on disk; with no package row every
			// item passes.
			if ((contentPack != null) && 
				(contents.PororoPhone != null) && 
				(contentPack.Contains(contents.PororoPhone.Id) && 
				 !contents.IsExistFile()))
			{
				return false;
			}
		}
		
		return true;
	}
	
	/**
	 * 압축 해제 종료.
	 * * 
	 * @param  string id
	 * @return void
	 */	
	public void ZipEnd(string id)
	{
		foreach (MainContentsItem contents in contentsList)
		{
			// Every row gets the result with success set to true; each row then works out whether
			// the id is its own.
			contents.ZipEnd(true, id);
		}
	}

	/**
	 * 무작위 재생.
	 * * 
	 * @return void
	 */
	public void RandomPlay()
	{
		Debug.Log(pororoPhone == null);
		if (pororoPhone == null)
		{
			return;
		}

		mainManager.RandomPlay(pororoPhone);
	}

	/**
	 * 갱신.
	 * * 
	 * @return void
	 */
	public void Refresh()
	{
		foreach (MainContentsItem contents in contentsList)
		{
			contents.Refresh();
		}
	}

	/**
	 * icloud 사용 해제 콜백.
	 * * 
	 * @param  string s
	 * @return void
	 */
	public void NoUseIcloudEnd(string s)
	{
		foreach (MainContentsItem content in contentsList)
		{
			content.NoUseIcloudEnd(s);
		}
	}

	private IEnumerator SetItemBackGround()
	{
		// Waits for SetCharacter, the atlas load and the serialized references, since Awake runs
		// before SetCharacter.
		while(!isInitMainItem){ yield return null; }
		while (!InstanceDB.Instance.isAtlasInit) { yield return null;}
		while(characterBg == null){ yield return null; }
		Util.SetWebTexture(characterBg, pororoPhone.ColorImage);

		while (playBtn == null) { yield return null; }
		while (playBtnBg == null) { yield return null; }
		while (plusBtnBg == null) { yield return null; }
		while(plusBtn==null) { yield return null; }

		playBtn.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		playBtnBg.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		plusBtnBg.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		plusBtn.atlas = Resources.Load<UIAtlas>("Atlas/Contents");

		// The "song" character uses play buttons; every other character uses call buttons.
		if (pororoPhone.Id == "song") {
			playBtn.spriteName = "bt_play";
			playBtnBg.spriteName = "bt_play_0";
		} else {
			playBtn.spriteName = "bt_call";
			playBtnBg.spriteName = "bt_call_0";
		}

		plusBtn.spriteName = "bt_more";
		plusBtnBg.spriteName = "bt_more_0";

		playBtn.MakePixelPerfect();
		playBtnBg.MakePixelPerfect();
		plusBtn.MakePixelPerfect();
		plusBtnBg.MakePixelPerfect();
	}
}
