using UnityEngine;
using System.Collections;

/**
 * @file MainContentsItem.cs
 * 터치가 가능한 컨텐츠 별 MainContentsItem 객체. * 
 * @date 2016-06-03
 */
public class MainContentsItem : MainPlayItem, IFreeCall
{
	/**
	 * 컨텐츠.
	 * * 
	 * @var CTPororoPhone contents
	 */
	private CTPororoPhone pororoPhone;
	
	/**
	 * 컨텐츠 패키지.
	 * * 
	 * @var Package package
	 */
	private Package pororoPkg;
	
	/**
	 * 컨텐츠 이미지.
	 *  
	 * @var UITexture pkgBackGround
	 */
	public UITexture pkgBackGround;

	/**
	 * 컨텐츠 다운로드바.
	 *  
	 * @var UISprite progressBack
	 */
	public UISprite progressBack;

	/**
	 * 컨텐츠 다운로드바.
	 *  
	 * @var UISprite progressFore
	 */
	public UISprite progressFore;
	
	/**
	 * 컨텐츠 무료 통화 이미지.
	 *  
	 * @var UITexture freeTag
	 */
	public UITexture freeTag;
	
	/**
	 * 태그 처리.
	 *  
	 * @var MainItemTag itemTag
	 */
	public MainItemTag itemTag;

	/**
	 * 이미지 로딩 여부.
	 *  
	 * @var bool imageLoad
	 */
	private bool imageLoad;
	
	/**
	 * 딜레이 계수.
	 *  
	 * @var float delayIndex
	 */	
	private float delayIndex;
	
	/**
	 * 아이템 컨트롤러.
	 *  
	 * @var ItemController controller
	 */
	private ItemController controller;
	
	/**
	 * 컨텐츠 유무.
	 *  
	 * @var bool isContentsItem
	 */
	private bool isContentsItem = true;
	
	/**
	 * 컨텐츠 상태.
	 *  
	 * @var ContentsStatus status
	 */
	public ContentsStatus status = ContentsStatus.None;

	public bool IsContentsItem
	{
		get { return isContentsItem; }
	}

	/**
	 * 활성화시 처리.
	 * * 
	 * @return void
	 */
	void OnEnable()
	{
		// Atlases are reapplied on every enable, so a pooled or re-enabled item never keeps a
		// stale or unloaded atlas reference.
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), progressBack, "progress_bar");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), progressFore, "progress_bar_on");

		if (pororoPhone != null)
		{
			SetRope(pororoPhone.Id);
		}

		if (pororoPkg != null)
		{
			SetRope(pororoPkg.Id);
		}

		// imageLoad makes the background load at most once per item even though OnEnable runs on
		// every activation; it is set when the load ends, so a row disabled mid-load loads again.
		if (pororoPhone != null && !imageLoad)
		{
			StartCoroutine(SetContTexture(pkgBackGround, pororoPhone.ColorImage));
		}

		if (pororoPkg != null && !imageLoad)
		{
			if (pororoPkg.Purchased ||  AppData.Instance.IsPeriodService)
			{
				StartCoroutine(SetContTexture(pkgBackGround, pororoPkg.MessageImage));
			}
			else
			{
				StartCoroutine(SetContTexture(pkgBackGround, pororoPkg.MessageImage));
			}
		}

		// A package row has no pororoPhone, so everything below is for content rows only; package
		// rows leave once the package status is queued.
		if (pororoPhone == null)
		{
			StartCoroutine(SetStatusPackage());
			return;
		}

		if (!IsExistFile())
		{
			if (pororoPhone.Purchased ||  pororoPhone.Price == 0)
			{
				// A running download shows the cancel icon; resetting it to Download here would
				// hide the cancel button mid-transfer.
				if (status != ContentsStatus.DownloadCancel)
				{
					SetStatusDownload();
				}
			}
		}

		// Immortal content that is already on disk always ends in Play, even if the purchase
		// checks above left it in another state.
		if (pororoPhone.Immortal && IsExistFile())
		{
			SetStatusPlay();
		}

		// With FreeTime zero there is no timer; otherwise the free tag is hidden after FreeTime
		// minutes, started by name so StopCoroutine can find it.
		if (contents.FreeTime == 0)
		{
			StopCoroutine("ShowFreeTag");
		}
		else
		{
			StartCoroutine("ShowFreeTag");
		}
	}

	/**
	 * 메인 아이템 정보 설정.
	 * * 
	 * @param  CTPororoPhone pororoPhone
	 * @param  string category - 컨텐츠 분류
	 * @param  float Yvector3 - Y축 벡터값
	 * @param  MainCategory mainCategory - 메인 분류
	 * @param  float delayIndex - 딜레이 계수
	 * @return void
	 */
	public void SetMainItemInfo(CTPororoPhone pororoPhone, float Yvector3, MainManager mainManager, MainItem mainCategory, float delayIndex)
	{
		// SetInfos runs before the controller is created, and the controller must exist before
		// SetRope, because SetRope asks it for the rope sprite.
		SetInfos(pororoPhone);

		controller = new ContentsController(mainManager, mainCategory, this);
		(controller as ContentsController).SetContents(pororoPhone);
		
		// delayIndex is the row index divided by 10, so row 3 waits 0.3 seconds before its image
		// loads; this staggers loading down the list.
		this.delayIndex = delayIndex / 10;
		
		transform.localPosition = new Vector3(0, Yvector3, 0);
		this.pororoPhone = pororoPhone;
		this.pororoPhone.SetOwner(this);
		SetRope(pororoPhone.Id);
		NGUITools.SetActive(this.extraButton.gameObject, false);
		
		pororoPhone.SetMainContents(this);
	}
	
	/**
	 * 메인 패키지 정보 설정.
	 * * 
	 * @param  MainManager mainManager
	 * @param  Package package
	 * @param  MainCategory mainCategory - 메인 분류
	 * @return void
	 */
	public void SetMainPackageInfo(MainManager mainManager, Package package, MainItem mainCategory)
	{
		// Setting this first means every later status call treats the row as a package.
		isContentsItem = false;

		controller = new PackageController(mainManager, mainCategory, this);
		(controller as PackageController).SetPackage(package);
		
		pororoPkg = package;
		SetRope(pororoPkg.Id);
		
		NGUITools.SetActive(this.extraButton.gameObject, false);
		transform.localPosition = new Vector3(0, -25, 0);
		// Owned, period-service or free packages go straight to the all-download state; every
		// other package shows the purchase state.
		if (package.Purchased ||  AppData.Instance.IsPeriodService || package.Price == 0)
		{
			SetStatusAllDownload();
		}
		else
		{
			SetStatusPurchase();
		}
	}
	
	/**
	 * 확장버튼 설정.
	 * * 
	 * @param  bool isPurchased - 연간 회원 여부
	 * @return IEnumerator
	 */
	private IEnumerator SetExtraButton(bool isPurchased)
	{
		// Purchase state first, then the Immortal checks override it, so Immortal content never
		// ends in Purchase.
		extraButton.gameObject.SetActive(true);
		
		if (isPurchased ||  AppData.Instance.IsPeriodService)
		{
			if (Exist())
			{
				SetStatusPlay();
			}
			else
			{
				if (isContentsItem)
				{
					SetStatusDownload();
				}
				else
				{
					SetStatusNone();
				}
			}
		}
		else
		{
			SetStatusPurchase();
		}

		if (pororoPhone.Immortal && IsExistFile())
		{
			SetStatusPlay();
		}
		else if (pororoPhone.Immortal && !IsExistFile())
		{
			SetStatusDownload();
		}

		// The wait comes after all state changes, so it delays nothing here.
		yield return new WaitForSeconds(delayIndex);
	}

	/**
	 * 상태 없음 설정.
	 * * 
	 * @return void
	 */
	private void SetStatusNone()
	{
		status = ContentsStatus.None;
		DisableTagAndExButton();
	}
	
	/**
	 * 전체 다운로드 상태 설정.
	 * * 
	 * @return void
	 */
	public void SetStatusAllDownload()
	{
		status = ContentsStatus.AllDownload;

		// The icon is set through Util.SetSprite, unlike the other states, which assign the atlas
		// and sprite directly.
		extraButton.gameObject.SetActive(true);

		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), extraButton, "ico_down");
		DeactiveTag();
	}

	public void DisableTagAndExButton()
	{
		DeactiveTag();
		extraButton.gameObject.SetActive(false);
	}

	/**
	 * 플레이 상태 설정.
	 * * 
	 * @return void
	 */
	private void SetStatusPlay()
	{
		status = ContentsStatus.Play;
		
		SetPlayIcon(pororoPhone.Id);
	}

	/**
	 * 다운로드 상태 설정.
	 * * 
	 * @return void
	 */	
	public void SetStatusDownload()
	{
		DeactiveTag();

		Debug.Log("SetStatusDownload");
		status = ContentsStatus.Download;
		
		extraButton.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		extraButton.spriteName = "ico_down";
		extraButton.MakePixelPerfect();
	}
	
	/**
	 * 다운로드 취소 상태 설정.
	 * * 
	 * @return void
	 */
	public void SetStatusDownloadCancel()
	{
		this.extraButton.gameObject.SetActive(true);
		
		status = ContentsStatus.DownloadCancel;
		
		extraButton.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		extraButton.spriteName = "ico_down_cancel";
		extraButton.MakePixelPerfect();
	}
	
	/**
	 * 구매 상태 설정.
	 * * 
	 * @return void
	 */	
	private void SetStatusPurchase()
	{
		status = ContentsStatus.Purchase;
		
		extraButton.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		extraButton.spriteName = "ico_down";
		extraButton.MakePixelPerfect();
	}
	
	/**
	 * 로프 설정.
	 * * 
	 * @param  string id
	 * @return void
	 */	
	public void SetRope(string id)
	{
		ropeSprite.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		// The rope sprite comes from the controller; for MainManager.GetRopeId each call flips the
		// shared toggle, so neighbouring rows alternate rope images.
		ropeSprite.spriteName = controller.GetRopeId(id);
		ropeSprite.MakePixelPerfect();

		// Unloads assets nothing references any more after the sprite swap; this runs on every
		// call and can be costly.
		Resources.UnloadUnusedAssets();
	}
	
	/**
	 * 태그 비활성화 처리.
	 * * 
	 * @return void
	 */		
	private void DeactiveTag()
	{
		// Under the period service the tag always stays visible; otherwise it is hidden only for
		// packages and purchased content.
		if ( !AppData.Instance.IsPeriodService)
		{
			if (pororoPkg != null || 
			    (GetContents() != null && GetContents().Purchased))
			{
				NGUITools.SetActive(itemTag.gameObject, false);
			}
		}
	}
	
	/**
	 * 플레이 아이콘 설정.
	 * * 
	 * @param  string id
	 * @return void
	 */
	public void SetPlayIcon(string id)
	{
		// The id must contain '_'; the part before it chooses the play icon, e.g. "song_12" gives
		// "ico_play_song". Without '_' Substring throws.
		string groupId = id.Substring(0, id.IndexOf('_'));
		DeactiveTag();
		extraButton.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		extraButton.spriteName = "ico_play_" + groupId;
		extraButton.MakePixelPerfect();
	}
	
	/**
	 * 다운로드 마크 변경.
	 * * 
	 * @return void
	 */
	private void ChangeDownloadMark()
	{
		StartCoroutine(SetContTexture(pkgBackGround, pororoPkg.MessageImage));
	}
	
	/**
	 * 실행.
	 * * 
	 * @return void
	 */	
	private void Execute()
	{
		// Touches are ignored while content is playing, so a second call cannot start on top of
		// it.
		if (AppData.Instance.IsPlayContents)
		{
			return;
		}
		
		controller.Execute();
	}

	/**
	 * 다운로드 시작.
	 * * 
	 * @return void
	 */	
	public override void StartDownload()
	{
		// Refresh comes before the cancel icon and the actual start, so the controller sees the
		// new state before the transfer begins.
		controller.Refresh();
		SetStatusDownloadCancel();
		base.StartDownload();
	}

	/**
	 * 컨텐츠 다운로드.
	 * * 
	 * @return void
	 */		
	public void DownloadContents()
	{
		// One button toggles: idle starts a download, and a running download is cancelled and set
		// back to Download.
		if ( !IsDownloading())
		{
			SetStatusDownloadCancel();
			StartDownload();
		}
		else
		{
			Debug.Log ("DownLoadContents");
			SetStatusDownload ();
			DownloadCancel ();
			controller.Refresh ();
		}
	}

	/**
	 * 다운로드.
	 * * 
	 * @param  Package package
	 * @return void
	 */		
	public override void Download(Package package)
	{
		// Package rows do not download themselves; they only redraw their image and status to
		// follow their member items.
		if ( !isContentsItem)
		{
			ChangeDownloadMark();
			StartCoroutine(SetStatusPackage());
			return;
		}

		// Content already on disk is skipped, so a package download does not fetch it twice.
		if (IsExistFile ())
			return;

		SetStatusDownloadCancel();
		base.Download(package);
	}

	/**
	 * 압축 해제 종료.
	 * * 
	 * @param  bool isSuccess
	 * @param  string id
	 * @return void
	 */	
	public override void ZipEnd(bool isSuccess, string id)
	{
		// Unzip results for other ids only matter to a package row that includes that id; a
		// content row ignores them.
		if (contents == null || id != contents.Id)
		{
			if (pororoPkg != null && pororoPkg.IsIncludeItem(id))
			{
				StartCoroutine(SetStatusPackage());
			}
			return;
		}

		if (isSuccess)
		{
			if (isContentsItem)
			{
				SetStatusPlay();
			}
			else
			{
				SetStatusNone();
			}
		}
		else
		{
			SetStatusDownload();
		}

		// Local status is set before the base call and the controller refresh, so both see the
		// final Play or Download state.
		base.ZipEnd(isSuccess, id);

		controller.Refresh();
	}
	
	/**
	 * 애플리케이션 정지 상태.
	 * * 
	 * @param  bool pauseStatus - 정지 상태 유무
	 * @return void
	 */
	void OnApplicationPause(bool pauseStatus)
	{
		// Only runs when the app returns to the foreground, which is when a user comes back from
		// leaving a review.
		if (pauseStatus)
		{
			return;
		}

		if (pororoPhone == null ||  !pororoPhone.ReviewItem)
		{
			return;
		}

		// An "error" reply or an empty reply means no reward; anything else counts as success and
		// marks the review as counted.
		HttpInstance.Instance.GetPutHttpContent(CalnovexConfig.GetApiReward(RewardType.PORORO_REVIEW), string.Empty, false, true, (string value) =>
		{
			if (value == "error" || value == string.Empty)
			{
				Debug.Log("GetApiReward Error : " + value);
			}
			else
			{
				AppData.Instance.ReviewCount = 1;
				SetReviewReward();
			}
		});
	}

	/**
	 * 리뷰 보상 설정.
	 * * 
	 * @return void
	 */
	private void SetReviewReward()
	{
		if ( !AppData.Instance.UseRecommendReview)
		{
			return;
		}

		// The reward makes the item owned and free, so later price checks treat it like free
		// content.
		pororoPhone.Purchased = true;
		pororoPhone.Price = 0;

		if (!isExistFile)
		{
			SetStatusDownload();
		}
		else
		{
			SetStatusPlay();
		}
	}

	/**
	 * 컨텐츠 반환.
	 * * 
	 * @return CTPororoPhone
	 */
	public CTPororoPhone PororoPhone
	{
		get { return pororoPhone; }
	}
	
	/**
	 * 패키지 반환.
	 * * 
	 * @return Package
	 */
	public Package PororoPkg
	{
		get { return pororoPkg; }
	}
	
	/**
	 * 갱신.
	 * * 
	 * @return void
	 */		
	public void Refresh()
	{
		if (isContentsItem)
		{
			return;
		}

		pororoPkg.Refresh();
		
		ChangeDownloadMark();
		StartCoroutine(SetStatusPackage());
	}
	
	/**
	 * 패키지 상태 설정.
	 * * 
	 * @return IEnumerator
	 */
	private IEnumerator SetStatusPackage()
	{
		// The package controller is created in SetMainPackageInfo, which can run after OnEnable,
		// so this waits until it exists.
		while (controller == null)
		{
			yield return null;
		}
		
		(controller as PackageController).SetStatusPackage(pkgBackGround);
	}

	/**
	 * 컨텐츠 텍스쳐 설정.
	 * * 
	 * @return IEnumerator
	 */
	private IEnumerator SetContTexture(UITexture texture, string imagePath)
	{
		// Staggered by row delay; the texture stays transparent until Util.SetImage has run on the
		// loaded image.
		yield return new WaitForSeconds(delayIndex);

		texture.alpha = 0;

		bool isLoadEnd = false;
		Util.GetCacheImage(imagePath, (value) =>
		                   {
			texture.mainTexture = value;
			Util.SetImage(texture);
			texture.MakePixelPerfect();
			ropeSprite.enabled = true;
			isLoadEnd = true;
		});

		// Waits for the cache callback, so the tag and button setup below always see a loaded
		// image.
		while ( !isLoadEnd)
		{
			yield return null;
		}

		yield return new WaitForSeconds(0.1f);
		
		itemTag.gameObject.SetActive(true);
		
		if (pororoPkg != null &&  AppData.Instance.IsPeriodService)
		{
			itemTag.gameObject.SetActive(false);
		}			

		if (isContentsItem)
		{
			if (pororoPhone.ReviewItem)
			{
				itemTag.SetReviewEventTag();
				SetReviewReward();
			}
			else
			{
				itemTag.SetPrice(pororoPhone.Price, pororoPhone);
			}

			// Only a price of zero counts as owned here, so paid content shows Purchase unless the
			// period service applies.
			StartCoroutine(SetExtraButton(pororoPhone.Price == 0));
		}
		else
		{
			// Purchased packages pass -1, which goes to the final branch of SetPrice and removes
			// the price tag.
			itemTag.SetPrice(pororoPkg.Purchased ? -1 : pororoPkg.Price, null);
		}
		imageLoad = true;
	}
	
	/**
	 * icloud 사용 해제 후 콜백.
	 * * 
	 * @param  string s
	 * @return void
	 */
	public void NoUseIcloudEnd(string s)
	{
		// icloud 사용 해제 후 콜백
		if ( pororoPhone != null)
		{
			// Expects "flag%folderPath", with folderPath under the content's SubType root followed
			// by "id/..."; a string without '%' or '/' throws.
			string[] pathSplit = s.Split("%".ToCharArray());
			string icloudApply = pathSplit[0];
			string folderPath = pathSplit[1];
			string rootPath = Application.persistentDataPath + "/pororo/pororoPhone/" + pororoPhone.SubType + "/";
			string Id = folderPath.Replace(rootPath, string.Empty);
			string idSplit = Id.Substring(0, Id.IndexOf("/"));
			
			if ( pororoPhone.Id == idSplit && icloudApply == "false") {
				SetStatusDownload();
			}
		}
	}		

	/**
	 * 무료 통화 처리
	 * * 
	 * @return void
	 */		
	public void SetFreeCall()
	{
		SetTag();
	}

	/**
	 * freeTime 지나면 컨텐츠 옆 free call태그 숨김 - IEnumerator
	 * * 
	 * @return void
	 */
	IEnumerator ShowFreeTag()
	{
		// FreeTime is in minutes: 5 gives a 300 second wait before the free tag is hidden.
		yield return new WaitForSeconds(contents.FreeTime * 60);
		Util.SetActive(freeTag, false);
		// freeTime 만큼 free태그 보여주고 free태그 숨김.
	}

	/**
	 * 무료 통화 반영 여부.
	 * * 
	 * @return void
	 */
	private void SetTag()
	{
		// The free tag shows only for content rows with a positive FreeTime and never under the
		// period service.
		freeTag.gameObject.SetActive( !AppData.Instance.IsPeriodService && IsContentsItem && contents.FreeTime > 0 );
	}
}
