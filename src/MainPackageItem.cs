using UnityEngine;

/**
 * @file MainPackageItem.cs
 * * 
 * @date 2016-06-03
 */
public class MainPackageItem : MainPlayItem
{
	/**
	 * 컨텐츠 패키지.
	 *  
	 * @var Package pororoPkg
	 */
	private Package pororoPkg;
	
	/**
	 * 메인 매니저.
	 *  
	 * @var MainManager mainManager
	 */	
	private MainManager mainManager;
	
	/**
	 * 다운로드 상태.
	 *  
	 * @var bool downloadStatus
	 */
	private bool downloadStatus;
	
	/**
	 * 메인 아이템 정보 설정.
	 * * 
	 * @param  Package pororoPkg
	 * @param  MainManager mainManager
	 * @return void
	 */
	public void SetMainItemInfo(Package pororoPkg, MainManager mainManager)
	{
		this.mainManager = mainManager;
		transform.localPosition = new Vector3(0f, 0f, 0f);
		SetContentsItem(pororoPkg.Id);
		
		Debug.Log("POROROPHONE.PURCHASED.GETTYPE" + pororoPkg.Purchased.GetType());
		pororoPkg.SetMainPackageItem(this);
		Debug.Log("pororo Package");
	}
	
	/**
	 * 컨텐츠 다운로드.
	 * * 
	 * @return void
	 */
	public void DownloadContents()
	{
		downloadStatus = IsDownloading();
		if (!downloadStatus)
		{
			StartDownload();
		}
		else
		{
			DownloadCancel();
		}
	}
	
	/**
	 * 콘텐츠 설정.
	 * * 
	 * @param  string id
	 * @return void
	 */
	public void SetContentsItem(string id)
	{
		// The id must contain '_'; its prefix chooses both the atlas and the rope sprite.
		string stringId = id.Substring(0, id.IndexOf('_'));
		Debug.Log("CONTENTSTYPE : " + stringId);
		ropeSprite.atlas = Resources.Load<UIAtlas>("Atlas/" + stringId);
		ropeSprite.spriteName = stringId + "_rope_" + GetContentsTypeIndex(stringId) + "_1";
		Resources.UnloadUnusedAssets();
	}

	/**
	 * 컨텐츠 종류 인덱스 리턴.
	 * * 
	 * @param  string contentsType
	 * @return int
	 */
	private int GetContentsTypeIndex(string contentsType)
	{
		if (contentsType == "memorial")
		{
			return 1;
		}
		else if (contentsType == "place")
		{
			return 2;
		}
		else if (contentsType == "song")
		{
			return 3;
		}
		else if (contentsType == "daily")
		{
			return 4;
		}
		else if (contentsType == "play")
		{
			return 5;
		}
		else if (contentsType == "quiz")
		{
			return 6;
		}
		else if (contentsType == "phone")
		{
			return 7;
		}

		// Unknown types fall back to 1, the same index as "memorial".
		return 1;
	}
}
