/*
 * Drives the main screen of a phone-call style app as one Unity component. Awake hands this object
 * to the panel managers and the content player, picks the music and backgrounds, and starts
 * coroutines that wait on coin, data and texture loading before they show event popups, send
 * stored offline call records and register push. A call goes from CallPororoPhone through coin
 * checks and a server request to the content player, and HangUp or AngelPlayerHangUp undo its menu
 * lock. Purchases go from OpenKidsLockPopup to the platform store and come back through
 * OnSuccessPayment, which keeps a failed receipt in a cache file for the next start. The static
 * unuseMenu flag marks a call (or a short purchase pause) in progress and changes how Escape,
 * resume and some popups behave.
 */
using ExternalExtension;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class AppManager : MonoBehaviour
{
    /// <summary>
    /// Every panel manager in this list receives each menu change, call, hang-up, refresh and
    /// download event, forwarded in list order.
    /// </summary>
    public List<BasePanelManager> baseManagers;
    public PopupManager popupManager;
    public SoundManager soundManager;
    public CoinManager coinManager;
    public string inAppId = string.Empty;
    public string productId = string.Empty;
    private ContentsPlayer contPlayer;
    /// <summary>
    /// Compared with the two-digit month from DateTime.Now.ToString("MM") to choose the seasonal
    /// music and foreground.
    /// </summary>
    private const string XMAS_FLAG = "12";
    /// <summary>
    /// Minimum number of comma-separated fields a stored offline call record must have;
    /// SendCallHistory reads fields 1 to 3.
    /// </summary>
    private const int CALL_INFO_LENGTH = 4;
    public List<AudioClip> bgmList;
    public AudioClip originBGM;
    public TextAsset cert;
    public RecommendAppPopup recommendApp;

    public GameObject pororoTVBtn;
    public GameObject coinPurchaseBtn;
    public GameObject indicator;
    public GameObject vodIndicator;
    public GameObject vodBlind;
    public UIRoot uiRoot;
    public UITexture fg;
    public UITexture bg;
    public GameObject callTexture;
    /// <summary>
    /// Used both as the coin threshold for a character whose Callpoint equals it and as the day
    /// count set on a SUBS purchase in PaySuccess.
    /// </summary>
    public const int GIFT_MAX_DAY = 10;
    /// <summary>
    /// Static flag cleared when a call request gets a server answer.
    /// </summary>
    public static bool isError = false;
    private BannerInfo bi;

    /// <summary>
    /// Compares aspect ratios as rounded hundredths: a 1080x1920 screen gives 56.25, rounded to 56,
    /// which matches 9:16 (0.5625 becomes 56) and sets manualHeight to 1400; a 768x1024 screen
    /// gives 75, matching 3:4 and setting 1280. Any other ratio leaves manualHeight as set on the
    /// UIRoot.
    /// </summary>
    private void SetResolution()
    {
        if (GetResolution(Screen.width, Screen.height) == GetResolution(3, 4))
        {
            uiRoot.manualHeight = 1280;
        }
        else if (GetResolution(Screen.width, Screen.height) == GetResolution(9, 16))
        {
            uiRoot.manualHeight = 1400;
        }
    }

    /// <summary>
    /// Scales the ratio by 100 and rounds it so that near-equal ratios compare equal as floats; the
    /// float casts avoid integer division, which would give 0 for every portrait screen.
    /// </summary>
    private float GetResolution(int width, int height)
    {
        float x = (float)width / (float)height;
        return Mathf.Round(x * 100);
    }

    /// <summary>
    /// Menu passed to each panel's HangUp; CallPororoPhone and RecentCall set it to Contacts before
    /// a call.
    /// </summary>
    private MenuType prevMenuType;
    /// <summary>
    /// Order matters: the BGM clip is chosen before PlayBgm starts it, the coin count cached in
    /// PlayerPrefs is shown before GetServerPoint brings the server value, and OnSuccessPayment
    /// with no body resends any receipt that an earlier failed send saved in the cache file.
    /// </summary>
    private void Awake()
    {
        GetOriginOrXmasBGM();
        InstanceDB.Instance.GetAtlasAssetBundle();
        ExternalInterface.Instance.NonSleepPhone(true);

        coinManager.SetUICoin(PlayerPrefs.GetInt(CoinManager.LAST_COIN, 0));

        SetResolution();

        if (!AppData.IsOfflineMode)
        {
            StartGiftJarPopup();
        }

        PlayBgm();

        Util.cert = cert;

        OnSuccessPayment();
        SetBackground(string.Empty, string.Empty);
        StartCoroutine(SendCallHistory());
        coinManager.GetServerPoint();
        // The content player and every panel get this reference here, before the back-button and
        // alarm call coroutines below are started.
        contPlayer = GetComponent<ContentsPlayer>();
        contPlayer.SetAppManager(this);
        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.SetAppManager(this);
        }

        // A non-empty call type means the app was opened by an alarm: that call is placed once
        // loading ends, and in that case neither event popup coroutine is started.
        string alarmContents = ExternalInterface.Instance.GetCallType();
        StartCoroutine(CheckBackButton());
        if (alarmContents != string.Empty)
        {
            StartCoroutine(ReceiveCall(alarmContents));
        }
        else
        {
            StartCoroutine(OpenEventPopup());
            StartCoroutine(OpenEventPurchasePopup());
        }

        // Push registration runs only while the pushRegist preference is still 0, and RegistryPush
        // then waits for the event purchase popups to finish.
        if (PlayerPrefs.GetInt("pushRegist", 0) == 0)
        {
            StartCoroutine(RegistryPush());
        }

        StartCoroutine(CallFreeEvent());
    }

    private void GetOriginOrXmasBGM()
    {
        string month = DateTime.Now.ToString("MM");
        Util.Log("XMAS-BGM : " + month);
        if (month == XMAS_FLAG)
        {
            // Random.Range with int bounds excludes the upper bound, so one of the first three
            // clips (index 0, 1 or 2) is picked; bgmList needs at least three entries.
            audio.clip = bgmList[UnityEngine.Random.Range(0, 3)];
        }
        else
        {
            audio.clip = originBGM;
        }
    }

    /// <summary>
    /// Same month check as GetOriginOrXmasBGM, returning the cached image name used for the
    /// foreground.
    /// </summary>
    private string GetOriginOrXmasFG()
    {
        string month = DateTime.Now.ToString("MM");
        Util.Log("XMAS-BG : " + month);
        if (month == XMAS_FLAG)
        {
            return "bg_960_1422_skin_2.png";
        }
        else
        {
            return "bg_960_1422.png";
        }
    }

    /// <summary>
    /// Polls each frame until the coin count is above -1 and the camera reports it is initialised,
    /// then places the call named by the alarm.
    /// </summary>
    private IEnumerator ReceiveCall(string alarmContents)
    {
        while (true)
		{
			if (AppData.Instance.Coin > -1)
            {
                break;
            }

			yield return null;
        }

        while (true)
        {
            if (CamManager.isInitCam)
            {
                break;
            }

            yield return null;
        }

        ReceiveCallFriend(alarmContents);
    }

    public void ReceiveCallFriend(string alarmContents)
    {
        // The as cast yields null when the stored contents is not a CTPororoPhone.
        CallPororoPhone(InstanceDB.Instance.GetPhoneContents(alarmContents) as CTPororoPhone);
    }

    /// <summary>
    /// Empty paths fall back to the seasonal foreground and the list background; the background
    /// coroutine is handed fg so it starts only after the foreground has a texture.
    /// </summary>
    private void SetBackground(string fgPath, string bgPath)
    {
        if (string.IsNullOrEmpty(fgPath))
        {
            fgPath = GetOriginOrXmasFG();
        }

        if (string.IsNullOrEmpty(bgPath))
        {
            bgPath = "bg_list.png";
        }

        StartCoroutine(SetUITexture(fg, fgPath, null));
        StartCoroutine(SetUITexture(bg, bgPath, fg));
    }

    /// <summary>
    /// When preTexture is given, waits frame by frame until it has a texture, which orders the two
    /// loads in SetBackground. Alpha is set to 0 before the cached image is fetched; the callback
    /// assigns the image, applies Util.SetImage and resizes the widget to the image's pixel size.
    /// </summary>
    private IEnumerator SetUITexture(UITexture texture, string imagePath, UITexture preTexture)
    {
        if (preTexture != null)
        {
            while (preTexture.mainTexture == null)
            {
                yield return null;
            }
        }

        texture.alpha = 0;
        Util.GetCacheImage(imagePath, (value) => {
            texture.mainTexture = value;
            Util.SetImage(texture);
            texture.MakePixelPerfect();
        });
    }

    private void EditorMode()
    {
        InstanceDB.Instance.LoadAppData(null);
        ContentsManagement.LoadData();
    }

    /// <summary>
    /// Static flag set while a call or a short purchase pause is in progress; it disables
    /// OpenRecommendPopup, makes Escape need a double press to hang up, and skips resume handling
    /// in OnApplicationPause.
    /// </summary>
    private static bool unuseMenu = false;

    /// <summary>
    /// A positive PororoFreePoint grants the daily coin with a message first; OpenGiftJarPopup
    /// still decides on its own whether the gift jar shows.
    /// </summary>
    private void StartGiftJarPopup()
    {
        if (AppData.Instance.PororoFreePoint > 0)
        {
            EveryDayPoint();
        }

        OpenGiftJarPopup();
    }

    private void Start()
    {
        CalnovexConfig.Print();
    }

    private void SetMainPanel()
    {
    }

    private void SetCallList()
    {
    }

    public static bool UnuseMenu
    {
        get
        {
            return AppManager.unuseMenu;
        }

        set
        {
            AppManager.unuseMenu = value;
        }
    }
    /// <summary>
    /// Refuses to start while a download runs. The parent id drops everything from two characters
    /// before the last underscore: for "daily_4_1" the last underscore is at index 7, so
    /// Substring(0, 5) gives "daily", and that parent's Callpoint sets the coin threshold below.
    /// </summary>
    public void CallPororoPhone(CTPororoPhone character)
    {
        if (DownloadManager.Instance.IsDownloading())
        {
            ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.DOWNLOAD_WARNING_NO_PLAY);
            return;
        }

        AppData.Instance.IsPlayContents = true;
        string parentId = character.Id.Substring(0, character.Id.LastIndexOf('_') - 2);

        Debug.Log("callPororoPhone : " + parentId);

        CTPororoPhone characterInfo = InstanceDB.Instance.GetCharacter(parentId);
        Debug.Log("characterInfo : " + characterInfo.Id);

        // Coin checks apply only outside period service and when the contents has no free time: a
        // parent whose Callpoint equals GIFT_MAX_DAY needs at least 10 coins, any other at least
        // 5. With too few coins the purchase popup opens; with enough, the matching tip popup
        // opens in place of the call until IsPremiumTipShow or IsTipShow returns true.
        if (!AppData.Instance.IsPeriodService)
        {
            if (character.FreeTime == 0)
            {
                if (characterInfo.Callpoint == GIFT_MAX_DAY)
                {
                    if (AppData.Instance.Coin < GIFT_MAX_DAY)
                    {
                        AppData.Instance.IsPlayContents = false;
                        popupManager.OpenPurchaseFreepassAndPointPopup();
                        return;
                    }
                    else
                    {
                        if (!SimpleTipPopup.IsPremiumTipShow())
                        {
                            popupManager.OpenSimpleTip(character);
                            return;
                        }
                    }
                }
                else
                {
                    if (AppData.Instance.Coin < 5)
                    {
                        AppData.Instance.IsPlayContents = false;
                        popupManager.OpenPurchaseFreepassAndPointPopup();
                        return;
                    }
                    else
                    {
                        if (!SimpleTipPopup.IsTipShow())
                        {
                            popupManager.OpenSimpleTip(character);
                            return;
                        }
                    }
                }
            }
        }

        // From here the call is committed: menu buttons are locked, unuseMenu is set, BGM stops
        // and the send ring's length goes to the content player. Every later exit must undo these,
        // as HangUp and the server-status branch below do.
        pororoTVBtn.collider.enabled = false;
        coinPurchaseBtn.collider.enabled = false;
        unuseMenu = true;
        PlayBgm(false);
        soundManager.PlaySound(RingType.Send);
        contPlayer.SetAudioLength(soundManager.GetLength());
        Util.Log("orgCoin : " + AppData.Instance.Coin);

        // The third GetApiCall argument is true when the contents has free time. A failed request
        // still lets the call go ahead offline: outside period service CallCoin is deducted
        // locally and the call is stored for SendCallHistory to send later, and the app switches
        // to offline mode.
        HttpInstance.Instance.GetPutHttpContent(CalnovexConfig.GetApiCall(character.SubType, character.Id, character.FreeTime > 0), string.Empty, false, true, (value) =>
        {
            if (value == "error" || value == string.Empty)
            {
				if (!AppData.Instance.IsPeriodService)
				{
					coinManager.SetCoin(AppData.Instance.Coin - AppData.Instance.CallCoin);
					OfflineManager.AddCallHistory(character.SubType, character.Id, DateTime.Now);
				}
				
				AppData.IsOfflineMode = true;
            }
            else
            {
                isError = false;
                JSONObject jsonObject = new JSONObject(value);
                // A non-zero status from the server aborts the call with the purchase popup and
                // unlocks the menus locked above and plays the music again, as a hang-up does.
                if (Util.ToIntJSon(jsonObject, "status") != 0)
                {
                    AppData.Instance.IsPlayContents = false;
                    pororoTVBtn.collider.enabled = true;
                    coinPurchaseBtn.collider.enabled = true;
                    unuseMenu = false;
                    PlayBgm(true);
                    OpenPurchaseFreepassAndPointPopup();
                    return;
                }

                // The server's point value replaces the local coin count.
                coinManager.SetCoin(Util.ToIntJSon(jsonObject, "point"));
            }

            // Both the offline path and the answered path reach here; SONG contents skips the
            // panels' PororoCall but still plays the animation.
            ExternalInterface.Instance.NonSleepPhone(true);
            if (character.GroupId != "SONG")
            {
                foreach (BasePanelManager baseManager in baseManagers)
                {
                    baseManager.PororoCall(character);
                }
            }
            popupManager.HideBanner();
            prevMenuType = MenuType.Contacts;
            contPlayer.PlayPororoPhoneAnimation(character);
        });
    }

    /// <summary>
    /// idx is not used; the character is looked up by name and goes through the same checks as any
    /// other call.
    /// </summary>
    public void RecentCall(string characterName, int idx)
    {
        prevMenuType = MenuType.Contacts;
        CallPororoPhone(InstanceDB.Instance.GetCharacter(characterName));
    }

    /// <summary>
    /// Falls back to the default image when the name is empty or the file is not in the cache
    /// folder.
    /// </summary>
    public void SetCallBG(string bgName)
    {
        if (!File.Exists(CalnovexConfig.CacheFolder + bgName) || bgName == string.Empty)
        {
            bgName = "bg_pororo_home.jpg";
        }

        StartCoroutine(LoadCallBg(bgName));
    }

    /// <summary>
    /// Waits one second, then puts the loaded image on the call object's material and shows the
    /// object; HangUp destroys this texture.
    /// </summary>
    private IEnumerator LoadCallBg(string bgName)
    {
        yield return new WaitForSeconds(1f);
        Util.GetCacheImage(bgName, (value) =>
        {
            callTexture.renderer.material.mainTexture = value;
            callTexture.SetActive(true);
        });
    }

    /// <summary>
    /// Plays the item's contents straight on the content player, without the download, coin and
    /// server steps of CallPororoPhone.
    /// </summary>
    public void Play(PlayItem playItem)
    {
        Contents content = playItem.GetContents();
        contPlayer.PlayPororoPhoneAnimation(content as CTPororoPhone);
    }

    public void OnQuitVideo()
    {
        PlayBgm(true);
    }

    /// <summary>
    /// Undoes the call lock set in CallPororoPhone, tells each panel with prevMenuType, returns to
    /// the last menu the user chose and reloads free events. Then at most one follow-up shows: on a
    /// new day outside period service and outside the CN locale, the subscription popup if
    /// SubsEventManager allows it; otherwise the review popup once, logged as used, or else the
    /// banner.
    /// </summary>
    public void HangUp()
    {
        AppData.Instance.IsPlayContents = false;
        Resources.UnloadUnusedAssets();
        pororoTVBtn.collider.enabled = true;
        coinPurchaseBtn.collider.enabled = true;
        unuseMenu = false;
        contPlayer.HangUp();
        soundManager.PlaySound(RingType.HangUp);
        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.HangUp(prevMenuType);
        }
        MenuSelect(preMenu);
        CheckFreeEvent();
        Debug.Log("HANGUP");

        if (AppData.Instance.IsNextDay() && !AppData.Instance.IsPeriodService && AppData.Instance.LocaleInfo != "CN")
        {
            if(SubsEventManager.IsOpenPopup)
                popupManager.OpenSubsEventPopup();
        }
        else
        {
            if (!AppData.Instance.UseRecommendReview)
            {
                AppData.Instance.RecommendReviewLog();
                CTPororoPhone pororocharacter = (CTPororoPhone)InstanceDB.Instance.GetPhoneContents("daily_4_1");
                OpenReviewInducePopup(pororocharacter);
            }
            else
            {
                popupManager.ShowBanner();
            }
        }

        // The texture set by LoadCallBg is destroyed and unused assets are unloaded before the
        // call object is hidden.
        UnityEngine.Object.DestroyObject(callTexture.renderer.material.mainTexture);
        Resources.UnloadUnusedAssets();
        callTexture.SetActive(false);
        PlayBgm(true);
    }

    /// <summary>
    /// Activates the VOD indicator every time, whatever isOnOff is; the flag goes to SetInfo
    /// inverted.
    /// </summary>
    public void AngelPlayerLoading(bool isOnOff)
    {
        GameObject vodIndicatorObj = vodIndicator.gameObject;
        vodIndicatorObj.GetComponent<VodIndicator>().SetInfo(this, !isOnOff);
        vodIndicatorObj.SetActive(true);
    }


    public void VodBlindOnOff(bool isOnOff)
    {
        NGUITools.SetActive(vodBlind, isOnOff);
    }

    /// <summary>
    /// Ends a VOD play the way HangUp ends a call, but without the hang-up ring or call background,
    /// and resets VodIndicator.isLoadingEnd. The blind stays up until LazyVodBlindOff sees
    /// isLoadingEndBack.
    /// </summary>
    public void AngelPlayerHangUp()
    {
        contPlayer.HangUp();
        AngelPlayerLoading(false);
        VodIndicator.isLoadingEnd = false;
        AppData.Instance.IsPlayContents = false;
        Resources.UnloadUnusedAssets();
        pororoTVBtn.collider.enabled = true;
        coinPurchaseBtn.collider.enabled = true;
        unuseMenu = false;
        MenuSelect(preMenu);
        CheckFreeEvent();

        if (AppData.Instance.IsNextDay() && !AppData.Instance.IsPeriodService && AppData.Instance.LocaleInfo != "CN")
        {
            if(SubsEventManager.IsOpenPopup)
                popupManager.OpenSubsEventPopup();
        }
        else
        {
            if (!AppData.Instance.UseRecommendReview)
            {
                AppData.Instance.RecommendReviewLog();
                CTPororoPhone pororocharacter = (CTPororoPhone)InstanceDB.Instance.GetPhoneContents("daily_4_1");
                OpenReviewInducePopup(pororocharacter);
            }
            else
            {
                popupManager.ShowBanner();
            }
        }

        Resources.UnloadUnusedAssets();
        PlayBgm(true);

        StartCoroutine(LazyVodBlindOff());
    }

    /// <summary>
    /// Polls each frame, then resets the flag so that the next play waits again.
    /// </summary>
    private IEnumerator LazyVodBlindOff()
    {
        while (!VodIndicator.isLoadingEndBack)
        {
            yield return null;
        }
        VodIndicator.isLoadingEndBack = false;
        VodBlindOnOff(false);
    }

    /// <summary>
    /// Skipped in offline mode, and silently on a failed request. The reward and free-call fields
    /// are handed to FreeEventManager before FreeEvent reads them.
    /// </summary>
    private void CheckFreeEvent()
    {
        if (AppData.IsOfflineMode)
        {
            return;
        }

        HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiCallList(), false, (value) =>
        {
            if (value == "error" || value == string.Empty)
            {
                return;
            }

            JSONObject jsonObject = new JSONObject(value);
            FreeEventManager.Instance.SetFreePoint(jsonObject.GetField("freePointReward"));
            FreeEventManager.Instance.SetFreeCalls(jsonObject.GetField("freeCallTime"));
            FreeEvent();
        });
    }

    /// <summary>
    /// Opens the gift jar when FreeEventManager flags free points, then sets free-time contents
    /// once contents setup is done.
    /// </summary>
    private void FreeEvent()
    {
        if (FreeEventManager.Instance.IsOpenFreePointPopup())
        {
            OpenGiftJarPopup();
        }

        StartCoroutine(CallFreeEvent());
    }

    /// <summary>
    /// CallFreeEvent polls this every half second and sets free-time contents only after it becomes
    /// true.
    /// </summary>
    public static bool IsContentsSetEnd = false;

    private IEnumerator CallFreeEvent()
    {
        while (!IsContentsSetEnd)
        {
            yield return new WaitForSeconds(0.5f);
        }

        FreeEventManager.Instance.SetFreeTimeContents();
    }

    public void PickUp()
    {
        Resources.UnloadUnusedAssets();

        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.PickUp();
        }
    }

    /// <summary>
    /// Forwards the unpacking result for the given id to every panel.
    /// </summary>
    public void ZipEnd(bool isSuccess, string id)
    {
        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.ZipEnd(isSuccess, id);
        }
    }

    /// <summary>
    /// Cleared after a package purchase succeeds; while it is true, OpenRecommendPopup does
    /// nothing.
    /// </summary>
    private bool itemPurchaseProcess = false;

    /// <summary>
    /// On success the server's point total replaces the coin count, the contents is marked bought
    /// at price 0, and its download starts when an item was given. A failed request only shows the
    /// network warning and leaves the contents unchanged.
    /// </summary>
    private void ContentsPurchase(Contents contents, MainContentsItem mainContentsItem)
    {
        HttpInstance.Instance.GetPutHttpContent(CalnovexConfig.GetApiBuyPackage(contents), string.Empty, true, true, (value) =>
        {
            Debug.Log("GetApiBuyPackage");
            if (value == "error" || value == string.Empty)
            {
                popupManager.OpenNetworkWarningPopup();
            }
            else
            {
                JSONObject jsonObject = new JSONObject(value);
                coinManager.SetCoin(Util.ToIntJSon(jsonObject, "point"));
                contents.Price = 0;
                contents.Purchased = true;
                if (mainContentsItem != null)
                {
                    mainContentsItem.StartDownload();
                }
            }
        });
    }

    public void ContentsPurchase(Contents contents)
    {
        ContentsPurchase(contents, null);
    }

    /// <summary>
    /// Needs more coins than the price: with 5 coins and a price of 5 the point purchase popup
    /// opens in place of the purchase.
    /// </summary>
    public void ContentsPurchase(MainContentsItem mainContentsItem)
    {
        if (AppData.Instance.Coin <= mainContentsItem.GetContents().Price)
        {
            popupManager.OpenPointPurchasePopup();
        }
        else
        {
            ContentsPurchase(mainContentsItem.GetContents(), mainContentsItem);
        }
    }

    /// <summary>
    /// A failed request changes nothing. On success the coin is set from the response and then
    /// fetched again from the server, and the download starts before the package is marked bought
    /// at price 0.
    /// </summary>
    public void ContentsPackagePurchase(MainItem mainCategory, Package package)
    {
        HttpInstance.Instance.GetPutHttpContent(CalnovexConfig.GetApiBuyPackage(package), string.Empty, true, true, (value) =>
        {
            if (value == "error" || value == string.Empty)
            {
            }
            else
            {
                JSONObject jsonObject = new JSONObject(value);
                coinManager.SetCoin(Util.ToIntJSon(jsonObject, "point"));
                coinManager.GetServerPoint();
                mainCategory.Download(package);
                package.Price = 0;
                package.Purchased = true;
                itemPurchaseProcess = false;
            }
        });
    }

    public void OpenDownloadPopup(PlayItem playItem)
    {
        popupManager.OpenDownloadPopup(playItem);
    }

    public void OpenPurchasePopup()
    {
        popupManager.OpenPurchasePopup();
    }

    public void OpenPurchaseFreepassAndPointPopup()
    {
        popupManager.OpenPurchaseFreepassAndPointPopup();
    }

    /// <summary>
    /// Static purchase state read later by OpenKidsLockForSDK, DelayedOpenKidsLock and Repurchase;
    /// an empty purchaseId makes OpenKidsLockForSDK return at once.
    /// </summary>
    public static string purchaseId;
    public static bool isSubscribe;
    /// <summary>
    /// Set for the CN global id so that Repurchase retries the purchase after the app resumes;
    /// OnSuccessPayment and PurchaseCancel clear it.
    /// </summary>
    private bool isPurchase = false;
    /// <summary>
    /// Set once the event purchase popups finish or are skipped for period service; RegistryPush
    /// waits on it.
    /// </summary>
    private bool endEventPurchasePopup;

    /// <summary>
    /// id must have the form product%inApp: for "P%A", productId is "P" and inAppId is "A"; an id
    /// without '%' has no index 1 after Split and throws.
    /// </summary>
    public void OpenKidsLockPopup(string id, bool isSubscribe)
    {
        AppManager.isSubscribe = isSubscribe;
        Debug.Log("id" + id);
        purchaseId = id;
        AppManager.isSubscribe = isSubscribe;
        inAppId = id.Split('%')[1];
        productId = id.Split('%')[0];
        if (ExternalInterface.Instance.GetGlobalId() == "CN")
            isPurchase = true;

        if (inAppId == null || inAppId == string.Empty)
        {
            Debug.Log("No app id");
            return;
        }

        Debug.Log("inAppId : "+ inAppId);

        bool isLogin = ExternalInterface.Instance.IsLogin();
        // Logs the pre-purchase step. A code of 0 sets IsLoginPass; a code of 1 buys at once,
        // through the kids lock popup when the pLockOnOff preference is set. Any other code, or a
        // failed request, goes on to InAppPurchase.
        HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiPurchaseLog(isLogin, InfoMessage.Instance.PURCHASE_BEFORE, inAppId), false, (value) =>
        {
            int isOpenKidsLock = PlayerPrefs.GetInt("pLockOnOff", 0);

            if (value != "error" && value != string.Empty)
            {
                JSONObject jsonObject = new JSONObject(value);

                AppData.Instance.IsLoginPass = (Util.ToIntJSon(jsonObject, "code") == 0);
                if (Util.ToIntJSon(jsonObject, "code") == 1)
                {

                    if (isOpenKidsLock != 0)
                    {
                        popupManager.OpenKidsLockPopup(id, isSubscribe);
                    }
                    else
                    {
                        PurchaseItem(id, isSubscribe);
                    }

                    return;
                }
            }

            Debug.Log("GetHttpContent : " + isSubscribe);
            Debug.Log("Purchase Log Fail : " + id);

            InAppPurchase(id, isSubscribe);
        });
    }

    /// <summary>
    /// Appends "%I" to the store values; this path is taken on a server code of 1 and by
    /// Repurchase.
    /// </summary>
    private void PurchaseItem(string id, bool isSubscribe)
    {
        string purchaseValues = MainPurchasePopup.GetPurchaseValues(id, isSubscribe) + "%I";
        ExternalInterface.Instance.Purchase(purchaseValues);
    }

    /// <summary>
    /// With the kids lock on, a KR user who is not logged in and has IsLoginPass gets the login
    /// selection popup, and everyone else the kids lock popup. With it off, that same KR case opens
    /// the login screen, and every other case buys directly.
    /// </summary>
    private void InAppPurchase(string id, bool isSubs)
    {
        int isOpenKidsLock = PlayerPrefs.GetInt("pLockOnOff", 0);

        Debug.Log("OpenKidsLockPopUP : " + isSubs);
        if (isOpenKidsLock != 0)
        {
            Debug.Log("OpenKidsLockPopUP : " + isSubs);
            if (!ExternalInterface.Instance.IsLogin() && ExternalInterface.Instance.GetGlobalId() == "KR")
            {
                if (AppData.Instance.IsLoginPass)
                    OpenKidsLockSelectionPopup(kidsLockType.login, null);
                else
                    popupManager.OpenKidsLockPopup(id, isSubs);
            }
            else
            {
                popupManager.OpenKidsLockPopup(id, isSubs);
            }
        }
        else
        {
            if (ExternalInterface.Instance.GetGlobalId() == "KR")
            {
                if (!ExternalInterface.Instance.IsLogin())
                {
                    Debug.Log("loadLogin");
                    if (AppData.Instance.IsLoginPass)
                        ExternalInterface.Instance.LoadLogin();
                    else
                        ExternalInterface.Instance.Purchase(MainPurchasePopup.GetPurchaseValues(id, isSubs));
                }
                else
                {
                    ExternalInterface.Instance.Purchase(MainPurchasePopup.GetPurchaseValues(id, isSubs));
                }
            }
            else
            {
                ExternalInterface.Instance.Purchase(MainPurchasePopup.GetPurchaseValues(id, isSubs));
            }
        }
    }

    /// <summary>
    /// Flag "0" posts the success log with body; any other flag sends the cancel log. Both use
    /// inAppId from the last OpenKidsLockPopup, and the responses are ignored.
    /// </summary>
    public void SendPurchaseLog(string flag, string body)
    {
        bool isLogin = ExternalInterface.Instance.IsLogin();
        if (flag == "0")
        {
            HttpInstance.Instance.GetPostJsonHttpContent(CalnovexConfig.GetApiPurchaseLog(isLogin, InfoMessage.Instance.PURCHASE_OK, inAppId), body, false, false, (value) =>
            {
            }, true);
        }
        else
        {
            HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiPurchaseLog(isLogin, InfoMessage.Instance.PURCHASE_CANCEL, inAppId), false, (value) =>
            {
            });
        }
    }

    public void SendPurchaseLog(string flag)
    {
        SendPurchaseLog(flag, string.Empty);
    }

    /// <summary>
    /// Does nothing when no purchase is pending. Otherwise logs the pre-purchase step as logged in,
    /// and buys after the half-second pause in DelayedOpenKidsLock.
    /// </summary>
    public void OpenKidsLockForSDK()
    {
        if (purchaseId == string.Empty)
        {
            Debug.Log("AccountManager kidslock:" + purchaseId + "," + isSubscribe);
            return;
        }
        Debug.Log("MainPurchasePopup kidslock:" + purchaseId + "," + isSubscribe);
        HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiPurchaseLog(true, InfoMessage.Instance.PURCHASE_BEFORE, inAppId), false, (value) =>
        {
        });

        StartCoroutine(DelayedOpenKidsLock());
    }

	/// <summary>
	/// unuseMenu is held true for the half-second pause, which blocks OpenRecommendPopup and makes
	/// Escape act as a call hang-up during it.
	/// </summary>
	private IEnumerator DelayedOpenKidsLock()
	{
		unuseMenu = true;
		yield return new WaitForSeconds(0.5f);
		unuseMenu = false;
		ExternalInterface.Instance.Purchase(MainPurchasePopup.GetPurchaseValues(purchaseId, isSubscribe));
	}

    public void OpenKakaoPopup()
    {
        popupManager.OpenKakaoPopup();
    }

    /// <summary>
    /// Waits for points, data and both background textures. When there is no event, or its
    /// PlayerPrefs key eventPopup+id is 1, it sets EventPopup.CloseFlag itself so that
    /// OpenEventPurchasePopup does not wait on a popup that never opens.
    /// </summary>
    private IEnumerator OpenEventPopup()
    {
        while (!coinManager.IsInitPoint)
        {
            yield return null;
        }

        while (!InstanceDB.Instance.DataLoadEnded)
        {
            yield return null;
        }

        while (bg.mainTexture == null || fg.mainTexture == null)
        {
            yield return null;
        }

        EventInfo eventInfo = InstanceDB.Instance.GetEventInfo();
        if (eventInfo == null)
        {
            EventPopup.CloseFlag = true;
            yield break;
        }

        if (PlayerPrefs.GetInt("eventPopup+" + eventInfo.id, 0) == 1)
        {
            EventPopup.CloseFlag = true;
            yield break;
        }
        popupManager.OpenEventPopup(eventInfo);
    }

    /// <summary>
    /// Shows queued purchase popups one at a time after the event popup has closed. Period service
    /// skips them all but still sets endEventPurchasePopup.
    /// </summary>
    private IEnumerator OpenEventPurchasePopup()
    {
        while (!coinManager.IsInitPoint)
        {
            yield return null;
        }

        if (AppData.Instance.IsPeriodService)
        {
            endEventPurchasePopup = true;
            yield break;
        }

        while (!InstanceDB.Instance.DataLoadEnded)
        {
            yield return null;
        }

        while (bg.mainTexture == null || fg.mainTexture == null)
        {
            yield return null;
        }

        while (!EventPopup.CloseFlag)
        {
            yield return null;
        }

        // Each popup is removed from the queue before it opens, so none repeats. go != null uses
        // Unity's overloaded comparison, which treats a destroyed object as null, so the loop
        // moves on, checking every half second, once the open popup is destroyed.
        while (true)
        {
            PurchasePopupInfo epi = InstanceDB.Instance.GetAndRemovePurchasePopup();
            if (epi != null)
            {
                GameObject go = popupManager.OpenEventPurchasePopup(epi);
                while (go != null)
                {
                    yield return new WaitForSeconds(0.5f);
                }
            }
            else
            {
                break;
            }
        }

        endEventPurchasePopup = true;
        Util.Log("OpenEventPurchasePopup end");
    }

    public void PlaySound(AudioClip audioClip)
    {
        soundManager.PlaySound(audioClip);
    }

    public void PlaySound(MenuType menuType)
    {
        soundManager.PlaySound(menuType);
    }

    public void StopSound()
    {
        soundManager.StopSound();
    }

    /// <summary>
    /// Last top menu the user chose; HangUp, AngelPlayerHangUp and PrevMenuSelect return to it.
    /// </summary>
    private MenuType preMenu = MenuType.Contacts;
    /// <summary>
    /// Only this overload records preMenu and plays the menu sound; OpenMenu and MenuSelectPurchase
    /// switch menus without changing it.
    /// </summary>
    public void MenuSelect(MenuButton menu)
    {
        preMenu = menu.menuType;
        MenuSelect(menu.menuType);
        PlaySound(menu.menuType);
    }

    public void OpenMenu(MenuType menuType)
    {
        MenuSelect(menuType);
    }

    public void MenuSelectPurchase()
    {
        MenuSelect(MenuType.Purchase);
    }

    public void PrevMenuSelect()
    {
        MenuSelect(preMenu);
    }

    /// <summary>
    /// Any top-menu change empties the More sub-page history, so Escape does not step back into an
    /// old sub-page.
    /// </summary>
    private void MenuSelect(MenuType menuType)
    {
        moreTypeList.Clear();
        
        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.OpenMenu(menuType);
        }
    }

    /// <summary>
    /// Switches to a More sub-page without touching moreTypeList; CheckBackButton uses it to step
    /// back.
    /// </summary>
    private void MenuSelect(MenuType menuType, MoreType moreType)
    {
        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.OpenMenu(menuType, moreType);
        }
    }

    /// <summary>
    /// Stack of opened More sub-pages that Escape steps back through; AddMoreType never stores None
    /// or a type twice.
    /// </summary>
    private List<MoreType> moreTypeList = new List<MoreType>();

    public void Refresh()
    {
        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.Refresh();
        }
    }

    IEnumerator RegistryPush()
    {
        while (!endEventPurchasePopup)
        {
            yield return null;
        }

		yield return new WaitForSeconds(1f);

        PushManager.Instance.RegPush();
        PushManager.Instance.SetRegistry(true);
    }

    public MoreSubMain moreSub;

    public void WallOff()
    {
        moreSub.WallOff();
    }

    /// <summary>
    /// Time of the last Escape during a call and whether a press is pending; a second press within
    /// 2.5 seconds hangs up.
    /// </summary>
    private DateTime before = DateTime.Now;
    private bool callingBackClick = false;
    /// <summary>
    /// Checks Escape each frame without end. During a call the first press shows the double-press
    /// message and a second within 2.5 seconds calls HangUp. Otherwise an open popup is closed
    /// first; with none open the More history steps back, and with no history the platform escape
    /// runs. Each handled press waits 0.1 seconds.
    /// </summary>
    private IEnumerator CheckBackButton()
    {
        while (true)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Debug.Log("CHECKBACKBUTTON : " + callingBackClick);
                //통화중일때 전화끊기로 전환
                if (unuseMenu)
                {
                    DateTime now = DateTime.Now;
                    if (callingBackClick && before.AddSeconds(2.5) >= now)
                    {
                        callingBackClick = false;
                        HangUp();
                        yield return new WaitForSeconds(0.1f);
                        continue;
                    }
                    else
                    {
                        before = DateTime.Now;
                        callingBackClick = true;
                        ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.BACK_BUTTON_DOUBLE_CLICK);
                        yield return new WaitForSeconds(0.1f);
                        continue;
                    }
                }

                callingBackClick = false;
                if (popupManager.OpenedPopupCount == 0)
                {
                    // For a history of [A, B], idx is 1, so sub-page A opens and B is removed; for
                    // [A] alone, Main opens and A is removed.
                    if (moreTypeList.Count > 0)
                    {
                        int idx = moreTypeList.Count - 1;
                        MoreType mt = moreTypeList.Count > 1 ? moreTypeList[idx - 1] : MoreType.Main;
                        MenuSelect(MenuType.More, mt);
                        moreTypeList.RemoveAt(idx);
                    }
                    else
                    {
                        ExternalInterface.Instance.EscapeKeyDown();
                    }
                }
                else
                {
                    popupManager.ClosePopup();
                }

                yield return new WaitForSeconds(0.1f);
            }

            yield return null;
        }
    }

    public void AddMoreType(MoreType moreType)
    {
        if (moreType == MoreType.None || moreTypeList.Contains(moreType))
        {
            return;
        }

        moreTypeList.Add(moreType);
    }

    public void RemoveMoreType(MoreType moreType)
    {
        if (moreType == MoreType.None)
        {
            return;
        }

        moreTypeList.Remove(moreType);
    }

    private void OnSuccessPayment()
    {
        OnSuccessPayment(null);
    }

    /// <summary>
    /// Builds a stamp from local time with no separators: the year prints in full, since "00" only
    /// sets a minimum width, the other parts use two digits and milliseconds three. It fills the
    /// time query of the purchase request.
    /// </summary>
    private string getTimeSecond()
    {
        DateTime dt = DateTime.Now;
        string time = string.Format("{0:00}", dt.Year);
        time = time + string.Format("{0:00}", dt.Month);
        time = time + string.Format("{0:00}", dt.Day);
        time = time + string.Format("{0:00}", dt.Hour);
        time = time + string.Format("{0:00}", dt.Minute);
        time = time + string.Format("{0:00}", dt.Second);
        time = time + string.Format("{0:000}", dt.Millisecond);
        return time;
    }

    /// <summary>
    /// Editor-only success path: a SUBS item sets the period day count to GIFT_MAX_DAY, the current
    /// coin value is applied again through coinManager, and the purchase event popup opens.
    /// </summary>
    private void PaySuccess()
    {
        MainPurchaseItem item = InstanceDB.Instance.GetPurchaseItem(inAppId);

        if(item.SubsType == "SUBS")
            AppData.Instance.PeriodDayCount = GIFT_MAX_DAY;

        coinManager.SetCoin(AppData.Instance.Coin);
        popupManager.OpenPurchaseEventPopup();
    }

    /// <summary>
    /// With a body the receipt comes from the store just now; with null it resends a receipt saved
    /// in pur.dat and returns quietly when there is none. The file holds header and body separated
    /// by '%', is written when the send fails so that the next Awake retries it, and is deleted
    /// after a successful send of the receipt it held.
    /// </summary>
    public void OnSuccessPayment(string body)
    {
        isPurchase = false;

        if (Application.isEditor)
        {
            if (body != null)
            {
                PaySuccess();
                return;
            }
        }

        string header = string.Empty;
        string trBody = string.Empty;
        string purchaseFilePath = Application.temporaryCachePath + "/pur.dat";
        FileInfo pay_file = null;
        if (body == null)
        {
            pay_file = new FileInfo(purchaseFilePath);
            if (!pay_file.Exists)
            {
                return;
            }
            else
            {
                TextReader reader = pay_file.OpenText();
                string allRead = reader.ReadToEnd();
                reader.Close();
                string[] strs = allRead.Split('%');
                header = strs[0];
                trBody = strs[1];
            }
        }
        else
        {
            header = string.Format("purchase/pororo/{0}/{1}/{2}?time={3}{4}", ExternalInterface.Instance.GetMarket(), CalnovexConfig.DeviceId, inAppId, getTimeSecond(), GetPurchaseGlobalMarket());
            trBody = body;
        }

        Debug.Log("trbody : " + trBody);
        Debug.Log("body : " + body);

        NGUITools.SetActive(indicator, true);

        HttpInstance.Instance.GetPostHttpContent(string.Empty, string.Empty, true, true, (value) =>
        {
            Debug.Log("Empty post http Content : " + value);
        });

        // The success log is sent with the request URL whatever the result. A successful answer
        // sets the free pass date when present, the period flag (productType PERIOD with subsType
        // PAID), the day count, the subscription purchase date, coins and the ad setting, and
        // opens the purchase event popup when applyEventYN is Y.
        HttpInstance.Instance.GetPostHttpContent(header, trBody, true, true, (value) =>
        {
            string post1 = WebAsync.GetUrl(true, header);
            JSONObject post2 = new JSONObject();
            post2.AddField("url", post1);

            Debug.Log("post1 : " + post1);
            Debug.Log("post2 : " + post2);

            SendPurchaseLog("0", post2.ToString());

            Debug.Log("post12 : " + value);
            if (value == "error" || value == string.Empty)
            {
                StreamWriter file_stream = new StreamWriter(purchaseFilePath);
                file_stream.WriteLine(header + "%" + trBody);
                file_stream.Close();

                NGUITools.SetActive(indicator, false);
            }
            else
            {
                ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.PURCHASE_SUCCESS);

                if (pay_file != null)
                {
                    pay_file.Delete();
                }

                Debug.LogError("PurchaseResult : " + value);
                JSONObject jsonObject = new JSONObject(value);
				string pass = Util.ToStringJSon(jsonObject, "pass");
				if (pass != string.Empty)
				{
					AppData.Instance.FreePassDate = pass;
					coinManager.SetFreePassFlag(true);
				}

                AppData.Instance.IsPeriod = Util.ToStringJSon(jsonObject, "productType") == "PERIOD" && Util.ToStringJSon(jsonObject, "subsType") == "PAID";
                AppData.Instance.PeriodDayCount = Util.ToIntJSon(jsonObject, "periodDayCount");

                    string subsPurchaseDate = Util.ToStringJSon(jsonObject, "purchaseDate");
                    if(subsPurchaseDate != null && subsPurchaseDate != string.Empty)
                        AppData.Instance.SubsPurchaseDate = DateTime.Parse(subsPurchaseDate);


				coinManager.SetCoin(Util.ToIntJSon(jsonObject, "point"));
                NGUITools.SetActive(indicator, false);
                AppData.Instance.AdYn = Util.ToStringJSon(jsonObject, "adYn");
                AppData.Instance.Admob(AppData.Instance.AdYn);
                
				if (Util.ToStringJSon(jsonObject, "applyEventYN") == "Y")
				{
					popupManager.OpenPurchaseEventPopup();
				}
            }
        });
    }

    /// <summary>
    /// An empty market id adds nothing; otherwise the result is "&amp;marketid=" followed by the
    /// id, appended after the time query.
    /// </summary>
    private string GetPurchaseGlobalMarket()
    {
        string origin = ExternalInterface.Instance.GetGlobalMarket();
        return origin == string.Empty ? origin : "&marketid=" + origin;
    }

    public void RecommendKakao()
    {
    }

    /// <summary>
    /// Waits for the server points, then asks for the pass guide reward unless the guide was
    /// already closed.
    /// </summary>
    private IEnumerator EndTutorial()
    {
        Debug.Log("END TUTORIAL 1: " + coinManager.IsInitPoint);
        while (!coinManager.IsInitPoint)
        {
            yield return null;
        }
        Debug.Log("END TUTORIAL 2: " + AppData.Instance.IsPassGuideClose);

        if (AppData.Instance.IsPassGuideClose)
        {
            yield break;
        }

        SendRewardServer("PORORO_PASS_GUIDE", "0");
    }

    /// <summary>
    /// On success the coin count comes from the response's point field, PassGuideCount becomes 1
    /// and the recommend reward type is cleared; a failed request changes nothing.
    /// </summary>
    public void SendRewardServer(string code, string appId)
    {
        string body = string.Empty;

        HttpInstance.Instance.GetPutHttpContent(CalnovexConfig.GetApiPointReward(code, appId), body, false, true, (value) =>
        {
            Debug.Log(value);
            if (value == "error" || value == string.Empty)
            {
            }
            else
            {
                JSONObject jsonObject = new JSONObject(value);
                int reward = Util.ToIntJSon(jsonObject, "reward");
                int myPoint = Util.ToIntJSon(jsonObject, "point");
                coinManager.SetCoin(myPoint);

                string message = Util.ToStringJSon(jsonObject, "message");
                AppData.Instance.PassGuideCount = 1;
                RecommendAppPopup.rewardType = string.Empty;
            }
        });
    }

    /// <summary>
    /// Refuses during a package purchase, a download or a call; only the download case shows a
    /// message.
    /// </summary>
    public void OpenRecommendPopup()
    {
        if (itemPurchaseProcess)
        {
            return;
        }

        if (DownloadManager.Instance.IsDownloading())
        {
            ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.DOWNLOAD_WARNING);
            return;
        }

        if (unuseMenu)
        {
            return;
        }

        recommendApp.gameObject.SetActive(true);
    }

    public void PlayBgm()
    {
        PlayBgm(true);
    }

    public void StopBgm()
    {
        PlayBgm(false);
    }

    private void PlayBgm(bool isPlay)
    {
        PlayBgm(isPlay, true);
    }

    public void VolumeUpDown(bool upOrDown)
    {
        BgmVolume(upOrDown);
    }

    private void BgmVolume(bool upOrDown)
    {
        audio.volume = upOrDown ? 1.0f : 0.5f;
    }

    /// <summary>
    /// The bgmOnOff preference, 1 by default, overrides isPlay: when it is off the music is
    /// stopped. volumeUp picks full or half volume, and a clip that is already playing is not
    /// restarted.
    /// </summary>
    public void PlayBgm(bool isPlay, bool volumeUp)
    {
        bool bgmOnOff = PlayerPrefs.GetInt("bgmOnOff", 1) == 1;
        if (!bgmOnOff)
        {
            audio.Stop();
            return;
        }

        BgmVolume(volumeUp);
        if (isPlay)
        {
            if (!audio.isPlaying)
            {
                audio.Play();
            }
        }
        else
        {
            audio.Stop();
        }
    }

    public void OpenPororoContentsBuyPopup(MainContentsItem mainContentsItem, CTPororoPhone pororoPhone)
    {
        popupManager.OpenPororoContentsBuyPopup(mainContentsItem, pororoPhone);
    }

    public void OpenContentsPackageBuyPopup(Package package, MainManager mainManager, MainItem mainCategory)
    {
        popupManager.OpenContentsPackageBuyPopup(package, mainManager, mainCategory);
    }

    public void OpenPointPurchasePopup()
    {
        popupManager.OpenPointPurchasePopup();
    }

    public void OpenReviewInducePopup(CTPororoPhone pororocharacter)
    {
        popupManager.OpenReviewInducePopup(pororocharacter);
    }

    /// <summary>
    /// Shows the gift jar while the pass guide is still open or when FreeEventManager flags free
    /// points.
    /// </summary>
    public void OpenGiftJarPopup()
    {
        if (!AppData.Instance.IsPassGuideClose || FreeEventManager.Instance.IsOpenFreePointPopup())
        {
            popupManager.OpenGiftJarPopup();
        }
    }

    private void EveryDayPoint()
    {
        AddCoin();
        string message = InfoMessage.Instance.POINT_FOR_YOU;
        ExternalInterface.Instance.ShowMessage(message);
    }

    public void GiftJarDayCheck()
    {
        popupManager.GiftJarDayCheck();
    }

    /// <summary>
    /// Only resuming is handled, and not during a call. BGM restarts when bgmOnOff is on and
    /// MAIN_PURCHASE_BGM_ON_OFF is not 1; then a pending CN purchase is retried and stored offline
    /// calls are sent.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus) //BackGrounding Process
        {
            return;
        }

        if (unuseMenu)
        {
            return;
        }

        int isPlayBgm = PlayerPrefs.GetInt("bgmOnOff", 1);
        int isPlayBgm2 = PlayerPrefs.GetInt(MainPurchasePopup.MAIN_PURCHASE_BGM_ON_OFF, 1);
        if (isPlayBgm != 0 && isPlayBgm2 != 1)
        {
            PlayBgm();
        }

        StartCoroutine(Repurchase());
        StartCoroutine(SendCallHistory());
    }

    /// <summary>
    /// After two seconds, retries the pending purchase once if isPurchase is still set, clearing
    /// the flag before buying.
    /// </summary>
    private IEnumerator Repurchase()
    {
        yield return new WaitForSeconds(2f);
        if (isPurchase)
        {
            isPurchase = false;
            PurchaseItem(purchaseId, isSubscribe);
        }
    }

	public void AddCoin()
	{
		coinManager.AddCoin();
    }

	public void AddFirstCoin()
	{
        StartCoroutine(EndTutorial());
    }

    /// <summary>
    /// Empty receipts are ignored; the certificate is set on Util before the restore request is
    /// posted, and the answer is only logged.
    /// </summary>
    public void PurchaseRestore(string receipt)
    {
        if (receipt == null || receipt == string.Empty)
            return;

        Util.cert = cert;

        HttpInstance.Instance.GetPostHttpContent(CalnovexConfig.GetApiRestore(), receipt, true, false, (value) =>
        {
            Debug.Log("GETAPIRESTORE : " + value);
        });
    }

    public void LoginSuccessForIOS()
    {
        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.LoginSuccessForIOS();
        }
    }


    /// <summary>
    /// Clears purchaseId so that a later OpenKidsLockForSDK does nothing.
    /// </summary>
    public void OpenKidsLockSelectionPopup(kidsLockType type, AccountManager accountManager)
    {
        purchaseId = string.Empty;
        popupManager.OpenkidsLockSelectionPopup(type, accountManager);
    }

    public void NoUseIcloudEnd(string s)
    {
        foreach (BasePanelManager baseManager in baseManagers)
        {
            baseManager.NoUseIcloudEnd(s);
        }
    }

    /// <summary>
    /// Sends stored offline calls one at a time, waiting for each answer before the next, so the
    /// callback's list[i] still names the record just sent. A record needs at least four fields
    /// with the last ending in "%NL"; the first malformed record clears the whole history. A failed
    /// send stores the list with sent entries set to null and stops; if every send succeeds the
    /// history is cleared.
    /// </summary>
    private IEnumerator SendCallHistory()
    {
        List<string> list = OfflineManager.GetCallHistoryList();
        bool isErrorOccured = false;
        for (int i = 0; i < list.Count; i++)
        {
            string values = list[i];
            if (values == string.Empty)
            {
                continue;
            }

            string[] infos = values.Split(",".ToCharArray());
            if (infos.Length < CALL_INFO_LENGTH || !infos[3].EndsWith("%NL"))
            {
                OfflineManager.SetCallHistory(string.Empty);
                break;
            }

            bool sendEnd = false;
            isErrorOccured = false;

            string api = CalnovexConfig.GetApiCall(infos[1], infos[2], GetHistoryId(infos[3]), false);
            HttpInstance.Instance.GetPutHttpContent(api, string.Empty, false, true, (value) =>
            {
                if (value == "error" || value == string.Empty)
                {
                    isErrorOccured = true;
                }
                else
                {
                    list[i] = null;
                    JSONObject jsonObject = new JSONObject(value);
                    coinManager.SetCoin(Util.ToIntJSon(jsonObject, "point"));
                }

                sendEnd = true;
            });

            while (!sendEnd)
            {
                yield return new WaitForSeconds(0.5f);
            }

            if (isErrorOccured)
            {
                OfflineManager.SetCallHistory(list);
                break;
            }
        }

        if (!isErrorOccured)
        {
            OfflineManager.SetCallHistory(string.Empty);
        }
    }

    /// <summary>
    /// Strips the "%NL" end marker: "abc%NL" becomes "abc".
    /// </summary>
    private string GetHistoryId(string rowId)
    {
        return rowId.Substring(0, rowId.Length - "%NL".Length);
    }

    /// <summary>
    /// In the editor the change applies at once; otherwise only when the server answers isToday 1.
    /// </summary>
    public void OnSuccessCancelSubs()
    {
        if (Application.isEditor)
        {
            ChangeCoinStatus();
            return;
        }

        HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiCancelSubs(), false, (value) => {
            Debug.Log(value);
            if (value == "error" || value == string.Empty)
            {
                return;
            }

            JSONObject jsonObject = new JSONObject(value);
            if (Util.ToIntJSon(jsonObject, "isToday") == 1)
            {
                ChangeCoinStatus();
            }
        });
    }

    /// <summary>
    /// Sets the period day count to -1, then applies the current coin value again through
    /// coinManager.
    /// </summary>
    private void ChangeCoinStatus()
    {
        AppData.Instance.PeriodDayCount = -1;
        coinManager.SetCoin(AppData.Instance.Coin);
    }

    public KeySoundList GetDefaultKeypadSound()
    {
        return soundManager.GetDefaultKeypadSound();
    }

    /// <summary>
    /// The coupon popup opens for any point value; only a positive point is added to the coin
    /// count.
    /// </summary>
    public void OpenCouponPopup(string couponType, string couponId, int point)
    {
        popupManager.OpenCouponPopup(couponType, couponId);

        if (point <= 0)
        {
            return;
        }
        AppData.Instance.Coin += point;
        coinManager.SetCoin(AppData.Instance.Coin);
    }

    /// <summary>
    /// Clears purchaseId before opening the login screen, so that OpenKidsLockForSDK does nothing
    /// afterward.
    /// </summary>
    public void PororoTvlogin()
    {
        purchaseId = string.Empty;
        ExternalInterface.Instance.LoadLogin();
    }

    public void PurchaseCancel()
    {
        isPurchase = false;
    }
}
