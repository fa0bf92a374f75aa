/*
 * Central factory and stack for popups. Most Open methods create a prefab as a child of
 * parentPopup with NGUITools.AddChild and usually pass this manager to the new popup so it can
 * call back. popupList works as a stack: popups join it through AddPopup, and ClosePopup closes
 * from its end. OpenedPopupCount counts additions for menu navigation. Many methods forward to the
 * AppManager that Start looks up, so those methods depend on Start having run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour
{
	public GameObject parentPopup;
	public List<GameObject> popupList = new List<GameObject>();
	private int openedPopupCount; //메뉴에서 팝업이 열렸을때 메뉴네비게이션 컨트롤 용도, 언제든 팝업이 하나라도 열리는 곳에서 0이면 안됨

	//Download
	public GameObject contentsBuyPopup;
	public GameObject contentsBuyDualPopup;
	public GameObject kidsLockPopup;
	public GameObject kakaoLinkPopup;
	public GameObject shopBanner;
	public GameObject eventPurchasePopup;
	public GameObject eventPopup;
	public GameObject introduceLockFreePopup;
	public GameObject compansationPopup;

	private AppManager appManager;
	private GameObject shopBannerClone;
	private GameObject cloneContentsBuyPopup;

	public GameObject faqPopup;
	public GameObject noticePopup;
	public GameObject mainPurchasePopup;
	public GameObject mainNaverPurchasePopup;
	public GameObject timeAttackPopup;
	public GameObject pororoContentsBuyPopup;
	public GameObject contentsPackageBuyPopup;
	public GameObject pointPurchasePopup;
	public GameObject reviewInducePopup;
	public GameObject giftJarPopup;
	public GameObject networkWarningPopup;
	public GameObject subscribeAgreePopup;
	public GameObject subscribeExpirationPopup;
	public GameObject simpleTipPopup;
	public GameObject purchaseEventPopup;
    public GameObject cancelSubsPopup;
    public GameObject subsEventPopup;
	public GameObject eventExitPopup;
	public GameObject eventZoneWinPopup;
    public GameObject eventZoneInfoPopup;
	public GameObject eventInfoCheckPopup;

	/// <summary>
	/// Holds the single network warning instance, so at most one exists until Unity destroys it.
	/// </summary>
	private GameObject nwPopup;

	public int OpenedPopupCount {
		get {
			return openedPopupCount;
		}
		set {
			openedPopupCount = value;
		}
	}

	// Use this for initialization
	void Start ()
	{
		SetAppManager ();
	}
	
   
	public void ClosePopup ()
	{
		// On an empty stack, the open count is reset to zero and nothing is closed.
		if (popupList.Count == 0) {
			OpenedPopupCount = 0;
			return;
		}

		// The top of the stack is the last element. Popups added with firstInsert sit at index 0
		// and are reached last.
		int popupCount = popupList.Count - 1;

		GameObject go = popupList [popupCount];

		// A destroyed entry at the end is dropped before its name is read, without any message
		// being sent.
		if (go == null) {
			popupList.RemoveAt (popupCount);
			return;
		}

		Util.Log ("PopupCount : " + popupList.Count + "," + go.name);

		CommonPopup cp = go.GetComponent<CommonPopup> ();

		// A popup whose CommonPopup marks it as not removable stays in the list but still receives
		// Close. A GameObject without a CommonPopup is always removed.
		if (cp == null || cp.isRemovablePopup)
		    popupList.RemoveAt (popupCount);
		
		// With RequireReceiver, Unity logs an error if no component on the object has a Close
		// method.
		go.SendMessage ("Close", SendMessageOptions.RequireReceiver);
	}
	
	public void AddPopup (GameObject popup)
	{
		AddPopup (popup, false);
	}

	public void AddPopup (GameObject popup, bool firstInsert)
	{
		if (firstInsert)
			popupList.Insert (0, popup);
		else
			popupList.Add (popup);
		// Within this class the count only rises here. RemovePopup does not lower it, and only
		// ClosePopup on an empty list resets it to zero.
		OpenedPopupCount++;

	}

	public void RemovePopup (GameObject popup)
	{
		// Removes only the first matching entry and leaves OpenedPopupCount unchanged. A popup
		// that is not in the list is ignored.
		popupList.Remove (popup);
	}

	public void ClearPopup ()
	{
		// Sends Close to every entry, from index 0 upward, then empties the list. OpenedPopupCount
		// is not reset here.
		foreach (GameObject popup in popupList) {
			popup.SendMessage ("Close", SendMessageOptions.RequireReceiver);
		}

		popupList.Clear ();
	}
	
	private void SetAppManager ()
	{
		// The AppManager is looked up in the scene only once, while the field is still null. Every
		// AppManager forwarding method below relies on it.
		if (appManager == null) {
			appManager = FindObjectOfType (typeof(AppManager)) as AppManager;
		}
	}

    public void OpenDownloadCancel(CharacterBuyPopup characterBuyPanel)
    {
    }

	public void OpenDownloadPopup(PlayItem playItem) {
		GameObject go = null;

		go = NGUITools.AddChild(parentPopup, contentsBuyPopup);
		go.GetComponent<ContentsBuyPopup>().SetInfos(this, playItem);
	}

	public void OpenPurchasePopup() {
		// The contentsBuyDualPopup prefab has to carry a PointPurchasePopup component, because
		// that component is what gets configured.
		GameObject go = NGUITools.AddChild(parentPopup, contentsBuyDualPopup);
		go.GetComponent<PointPurchasePopup>().SetInfos(this);
	}

	public void OpenPurchaseMenu ()
	{
		OpenMainPurchasePopup();
	}

	public void OpenPurchaseFreepassAndPointPopup() {

		OpenPointPurchasePopup ();

	}
	
	public void OpenKidsLockPopup(string appId, bool isSubscribe)
	{
		// The purchase key and subscription flag are set before the purchase type, and the clone
		// is then activated explicitly.
		GameObject go = NGUITools.AddChild(parentPopup, kidsLockPopup);
		go.GetComponent<KidslockManager>().SetPurchaseKey(appId, isSubscribe, this);
		go.GetComponent<KidslockManager>().SetType(kidsLockType.purchase, this);
		go.SetActive(true);
	}

	public void OpenKakaoPopup() {
		GameObject go = NGUITools.AddChild(parentPopup, kakaoLinkPopup);
	}
	
	public void OpenShopBanner(BannerInfo bannerInfo) {
        // A null banner opens nothing. Otherwise the clone is kept in shopBannerClone.
        if (bannerInfo == null)
        {
            return;
        }
        shopBannerClone = NGUITools.AddChild(parentPopup, shopBanner);
        shopBannerClone.GetComponent<ShopBanner>().SetInfos(this, bannerInfo);
	}

	public void MoveMenu(MenuType menuType) {
		
		appManager.OpenMenu(menuType);	
	}

	public void OpenEventPopup(EventInfo eventInfo) {
		GameObject go = NGUITools.AddChild(parentPopup, eventPopup);
		go.GetComponent<EventPopup>().SetInfos(this, eventInfo);
	}

	public GameObject OpenEventPurchasePopup(PurchasePopupInfo eventPurchaseInfo) {
		// The clone is returned so the caller can keep a reference to the event purchase popup.
		GameObject go = NGUITools.AddChild(parentPopup, eventPurchasePopup);
		go.GetComponent<EventPurchasePopup>().SetInfos(this, eventPurchaseInfo);
		return go;
	}

	public void PororoPackageDownload(MainItem mainCategory, Package package) {
		appManager.ContentsPackagePurchase(mainCategory, package);
	}

	public void OpenCompansationPopup() {
		GameObject go = NGUITools.AddChild(parentPopup, compansationPopup);
	}
	
	public void OpenFAQPopup (string body)
	{
		
	}
	
	public void OpenNoticePopup ()
	{
		GameObject go = NGUITools.AddChild(parentPopup, noticePopup);

	}
	
	public void OpenMainPurchasePopup() {

		// In offline mode the method shows a message and returns before the background music is
		// stopped or any popup is created.
		if(AppData.IsOfflineMode){
            ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.OFFLINE_PURCHASE_WARNING);
			return;
		}
		
		appManager.StopBgm();
        
		GameObject go = null;
		string globalId = ExternalInterface.Instance.GetGlobalId();

		// Market "N" or global id "CN" selects the alternate purchase prefab. Both prefabs have to
		// carry MainPurchasePopup, whose SetAppManager receives this PopupManager.
		if(ExternalInterface.Instance.GetMarket() == "N" || globalId == "CN")
			go = NGUITools.AddChild(parentPopup, mainNaverPurchasePopup);
		else
			go = NGUITools.AddChild(parentPopup, mainPurchasePopup);

		go.GetComponent<MainPurchasePopup>().SetAppManager(this);
	}

	public void OpenTimeAttackPopup() 
	{
		GameObject go = NGUITools.AddChild(parentPopup, timeAttackPopup);
		go.GetComponent<TimeAttackPopup>().SetAppManager(this);
	}

	public void OpenPororoContentsBuyPopup(MainContentsItem mainContentsItem, CTPororoPhone pororoPhone)
	{
		// cloneContentsBuyPopup is shared with OpenContentsPackageBuyPopup, so while either buy
		// popup exists, neither can open again. The reference compares equal to null once Unity
		// destroys the object.
		if (cloneContentsBuyPopup != null) {
            return;
		}
		
		cloneContentsBuyPopup	= NGUITools.AddChild(parentPopup, pororoContentsBuyPopup);
		cloneContentsBuyPopup.GetComponent<PororoContentsBuyPopup>().SetInfos(mainContentsItem, this, pororoPhone);
	}
	
	public void OpenContentsPackageBuyPopup(Package package, MainManager mainManager, MainItem mainCategory)
	{
		if (cloneContentsBuyPopup != null) {
            return;
		}
		
		cloneContentsBuyPopup	= NGUITools.AddChild(parentPopup, contentsPackageBuyPopup);
		cloneContentsBuyPopup.GetComponent<ContentsPackageBuyPopup>().SetInfos(this, mainManager, package, mainCategory);
	}

	public void OpenPointPurchasePopup() {
		GameObject go = NGUITools.AddChild(parentPopup, pointPurchasePopup);
		go.GetComponent<PointPurchasePopup>().SetInfos(this);
	}
	
	public void OpenNetworkWarningPopup()
	{
		// Repeated network errors open no second warning while the first one still exists.
		if (nwPopup != null)
            return;

		nwPopup = NGUITools.AddChild(parentPopup, networkWarningPopup);
		nwPopup.GetComponent<NetworkWarningPopup>().Open(this);
	}
	
	public void ContentsPurchase(MainContentsItem mainContentsItem)
    {
		appManager.ContentsPurchase(mainContentsItem);
    }
	
	public void HideBanner() {
		if (shopBanner != null)
			shopBanner.SetActive(false);
	}
	
	public void ShowBanner() {
		if (shopBanner != null)
			shopBanner.SetActive(true);
	}

	public void OpenReviewInducePopup(CTPororoPhone pororophone)
	{
		// Skipped entirely when recommended review is on. Otherwise it is shown at most once per
		// local day and never after the user accepted, because ReviewPopup writes both keys.
		if (AppData.Instance.UseRecommendReview)
        return;

        string today = System.DateTime.Now.ToString("yyyyMMdd");
        // Both dates are yyyyMMdd strings that are only compared for equality. The all-zero
        // default never matches a formatted date, so the first check always passes.
        string lastDate = PlayerPrefs.GetString(ReviewPopup.REVIEW_INDUCE_DATE, "00000000");
        string check = PlayerPrefs.GetString(ReviewPopup.REVIEW_INDUCE_KEY, string.Empty);
		if(lastDate != today && check != "true" ) {
			GameObject go = NGUITools.AddChild(parentPopup, reviewInducePopup);
			go.GetComponent<ReviewPopup>().SetInfo(this, pororophone);
		}
	}
	
	public void playBgm()
	{
		appManager.PlayBgm();
	}
	
	public void OpenGiftJarPopup(){
        Debug.Log ("giftjar popup4 ===========================");
		GameObject go = NGUITools.AddChild(parentPopup, giftJarPopup);
		go.GetComponent<GitfJarPopup>().SetInfos(this);
	}
	
	public void GiftJarDayCheck(){
		Reward();
	}
	
	 // 포뽀폰 보상 지급
	private void Reward()
    {
        // Calls the gift jar reward API. A reply of "error" or an empty reply is ignored.
        // Otherwise the "point" value from the JSON reply goes to coinManager.SetCoin.
        HttpInstance.Instance.GetPutHttpContent(CalnovexConfig.GetApiReward(RewardType.PORORO_GIFTJAR), string.Empty, false, true, (value) =>
        {
            if (value == "error" || value == string.Empty)
            {
                return;
            }
            else
            {
                JSONObject json = new JSONObject(value);
                int point = Util.ToIntJSon(json, "point");
                
                appManager.coinManager.SetCoin(point);
            }

        });
    }
	
	
    public void OpenSubscribeAgreePopup(string appId)
    {
        GameObject go = NGUITools.AddChild(parentPopup, subscribeAgreePopup);
        go.GetComponent<SubscribeAgreePopup>().SetInfos(appId, this);
    }

    public void OpenSubscribeExpirationPopup()
    {
        GameObject go = NGUITools.AddChild(parentPopup, subscribeExpirationPopup);
        go.GetComponent<SubscribeExpirationPopup >().SetInfos(this);
    }

    public void AddCoin()
    {
        appManager.AddCoin();
    }

	public void AddFirstCoin()
	{
		appManager.AddFirstCoin();
	}

	
    public void OpenSimpleTip(CTPororoPhone character)
    {
        GameObject go = NGUITools.AddChild(parentPopup, simpleTipPopup);
        go.GetComponent<SimpleTipPopup>().SetInfos(this, character);
    }

    public void CallContents(CTPororoPhone character)
    {
        appManager.CallPororoPhone(character);
    }

	
	public void SendRewardServer(string review, string str){
		appManager.SendRewardServer(review, str);
	}

	public void InAppPurchase(string id, bool isSubscribe)
    {
        // Purchase requests go through AppManager's kids lock step instead of opening a purchase
        // directly.
        appManager.OpenKidsLockPopup(id, isSubscribe);
    }

	
	public void OpenkidsLockSelectionPopup(kidsLockType ktype, AccountManager accountManager)
    {
        GameObject go = NGUITools.AddChild(parentPopup, kidsLockPopup);
		go.GetComponent<KidslockManager>().SetType(ktype, this);
		// The account manager is optional and is passed on only when supplied.
		if (accountManager != null) {
			go.GetComponent<KidslockManager>().SetAccountManager(accountManager);
		}
    }

    public void OpenkidsLockOpenAppPopup()
    {
        GameObject go = NGUITools.AddChild(parentPopup, kidsLockPopup);
		go.GetComponent<KidslockManager>().SetType(kidsLockType.openapp, this);
        go.SetActive(true);
    }

	public void OpenPurchaseEventPopup()
    {
        GameObject go = NGUITools.AddChild(parentPopup, purchaseEventPopup);
        go.GetComponent<PurchaseEventPopup>().SetInfos(this);
	}

    public void OpenCancelSubsPopup(MainPurchaseItem mainPurchaseItem)
    {
        GameObject go = NGUITools.AddChild(parentPopup, cancelSubsPopup);
		go.GetComponent<CancelSubsPopup>().SetInfos(this, mainPurchaseItem);
    }
	
    public void OpenSubsEventPopup()
    {
        GameObject go = NGUITools.AddChild(parentPopup, subsEventPopup);
        go.GetComponent<SubsEventPopup>().SetInfos(this);
    }

	public void OpenEventExitPopup(SubsEventPopup subsEventPopup)
    {
        GameObject go = NGUITools.AddChild(parentPopup, eventExitPopup);
		go.GetComponent<EventExitPopup>().SetInfos(this, subsEventPopup);
    }

    public void OpenCouponPopup(string couponType, string couponId)
    {
        // Coupon types are checked in order. A type starting with "82" shows the wrong-coupon
        // message, "POINT" opens the win popup with the type and id, and "PRIZE" opens the info
        // popup. Any other type does nothing.
        if (couponType.StartsWith("82"))
        {
            //쿠폰 번호 오류
            ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.WRONG_COUPON_ID);
        }
        else if (couponType.Equals("POINT"))
        {
            //포인트 쿠폰
            GameObject go = NGUITools.AddChild(parentPopup, eventZoneWinPopup);
            go.GetComponent<EventZoneWin>().SetPrize(this, couponType, couponId);
        }
        else if (couponType.Equals("PRIZE"))
        {
            OpenCouponInfoPopup(couponId);
        }
    }

    public void OpenCouponInfoPopup(string couponId)
    {
        GameObject go = NGUITools.AddChild(parentPopup, eventZoneInfoPopup);
        go.GetComponent<EventZoneInfo>().SetCouponId(this, couponId);
    }

	public void OpenEventInfoCheckPopup(string couponId)
    {
        GameObject go = NGUITools.AddChild(parentPopup, eventInfoCheckPopup);
        go.GetComponent<EventInfoCheckPopup>().SetInfos(this, couponId);
    }
}
