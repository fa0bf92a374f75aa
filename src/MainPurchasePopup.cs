/*
 * Runs the shop popup. SetAppManager registers it with the PopupManager, wires the tab manager and
 * hands it to every sub menu. OnEnable skins the frame, plays BGM when the "bgmOnOff" preference
 * is not 0, and fetches the product JSON until one download succeeds. SetPurchaseMenu then sends a
 * tab type and that JSON to all sub menus, and only the one whose type matches shows itself. Close
 * unregisters the popup, restores the PopupManager BGM and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainPurchasePopup : MonoBehaviour {

    public FreePassInfo freePassInfo;
    public UILabel deviceId;
    public MainPurchaseTapManager tabManager;
    public List<MainPurchaseSubMenu> subList;
    public UILabel purchaseCoin;
    /// <summary>
    /// Preference key set to 1 while the popup is enabled and to 0 once it is disabled.
    /// </summary>
    public static string MAIN_PURCHASE_BGM_ON_OFF = "main_purchase_popup_bgm";

    public UISprite top;
    public UISprite topCoin;
    public UISprite bottom;
    public UISprite exitButton;
    public UISprite backGround;
    public UISprite dayChar;

    private PopupManager popupManager;
    public UISprite unlimited;

    JSONObject json;



    /// <summary>
    /// Awake runs before Start, whose SetCoinInfo writes purchaseCoin again; during period service
    /// without IsPeriod, the coin label is hidden and the unlimited sprite shown.
    /// </summary>
    void Awake() {
        if (AppData.Instance.IsPeriodService)
        {

            if (AppData.Instance.IsPeriod)
            {
                string market = ExternalInterface.Instance.GetGlobalId();
                purchaseCoin.text = AppData.Instance.PeriodDayCount.ToString();                
                // The day sprite name ends in the global id, e.g. "txt_date_KR"; CN sits at x 355,
                // others at 345.
                Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), dayChar, "txt_date_" + market);
                dayChar.gameObject.SetActive(true);

                if (market == "KR")
                {
                    dayChar.transform.localPosition = new Vector3(345f, 445f, 0f);
                }
                else if (market == "CN")
                {
                    dayChar.transform.localPosition = new Vector3(355f, 445f, 0f);
                }
                else
                {
                    dayChar.transform.localPosition = new Vector3(345f, 445f, 0f);
                }
            }
            else
            {
                Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), unlimited, "num_ticket");
                unlimited.gameObject.SetActive(true);
                purchaseCoin.gameObject.SetActive(false);
            }
        }
    }

    void Start() {
        SetCoinInfo();
    }

    /// <summary>
    /// Must run before PurchaseItem, Close or CancelSubscription, which all use popupManager.
    /// </summary>
    public void SetAppManager(PopupManager popupManager) {
        this.popupManager = popupManager;
        this.popupManager.AddPopup(gameObject);
        tabManager.SetInfos(this);
        SetPurchaseManager();
    }

    void OnDisable() {

        audio.Stop();
        PlayerPrefs.SetInt(MAIN_PURCHASE_BGM_ON_OFF, 0);
        PlayerPrefs.GetInt(MAIN_PURCHASE_BGM_ON_OFF);
    }

    void OnEnable() {
        if (AppData.Instance.IsPeriod)
        {
            Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), topCoin, "shop_top_ticket");
        }
        else
        {
            Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), topCoin, "shop_top_coin");
        }

        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), top, "shop_top_0");
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), bottom, "shop_under");
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), backGround, "shop_list_2_20");
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), exitButton, "bt_bt_shop_close");

        PlayerPrefs.SetInt(MAIN_PURCHASE_BGM_ON_OFF, 1);
        PlayerPrefs.GetInt(MAIN_PURCHASE_BGM_ON_OFF);
        int bgmOnOff = PlayerPrefs.GetInt("bgmOnOff", 1);
        if (bgmOnOff != 0) {
            audio.Play();
        }

        // Later enables reuse the cached JSON and open the Period tab; the first enable opens the
        // Point tab after the download.
        if (json != null) {
            SetPurchaseMenu(MainPurchaseType.Period, json);
            return;
        }
                
        HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiInAppProduct(), false, value => {
            // On "error" or an empty reply, json stays null and the sub menus then only toggle
            // visibility.
            if (value == "error" || value == string.Empty)
            {
            }
            else
            {
                json = new JSONObject(value);
            }
            SetPurchaseMenu(MainPurchaseType.Point, json);
        });            
    }

    public void SetPurchaseMenu(MainPurchaseType mainPurchaseType) {
        SetPurchaseMenu(mainPurchaseType, json);
    }

    public void SelectTap(MainPurchaseType mainPurchaseType) {
        tabManager.Select(mainPurchaseType);
    }

    private void SetPurchaseMenu(MainPurchaseTapItem mainPurchaseTapItem, JSONObject json) {
        SetPurchaseMenu(mainPurchaseTapItem.mainPurchaseType, json);
    }

    /// <summary>
    /// Every sub menu receives the call, so each hides or shows itself by comparing types.
    /// </summary>
    private void SetPurchaseMenu(MainPurchaseType mainPurchaseType, JSONObject json) {
        foreach (MainPurchaseSubMenu subMenu in subList) {
            subMenu.OpenSubMenu(mainPurchaseType, json);
        }
    }

    private void SetPurchaseManager() {
        foreach (MainPurchaseSubMenu subMenu in subList) {
            subMenu.SetPurchaseManager(this);
        }
    }

    /// <summary>
    /// Joins the id and a subscription flag, e.g. ("item1", true) gives "item1%S" and false gives
    /// "item1%N".
    /// </summary>
    public static string GetPurchaseValues(string id, bool isSubscribe) {
        Debug.Log("GetPurchaseValues : " + isSubscribe);
        return id + "%" +  ((isSubscribe == true) ? "S" : "N");
    }

    public void PurchaseItem(string id, bool isSubscribe) {
        // The purchase is handed off before the shop closes itself.
        popupManager.InAppPurchase(id, isSubscribe);
        Close();
    }
    public void Close() {
        // Releases the popup's slot in PopupManager before destroying it, then frees assets no
        // longer referenced.
        popupManager.OpenedPopupCount--;
        popupManager.RemovePopup(gameObject);
        popupManager.playBgm();
        DestroyObject(gameObject);
        Resources.UnloadUnusedAssets();
    }

    public void SetCoinInfo() {
        // Shows remaining days under IsPeriod, otherwise the coin balance.
        if (AppData.Instance.IsPeriod)
        {
            purchaseCoin.text = AppData.Instance.PeriodDayCount.ToString();
        }
        else
        {
            int getCoin = AppData.Instance.Coin;
            purchaseCoin.text = getCoin.ToString();
        }
    }




    /// <summary>
    /// 구독 서비스 해지에 들어간다,
    /// </summary>

    public void CancelSubscription(MainPurchaseItem mainPurchaseItem)
    {
        // Opens the cancel popup first, then closes the shop.
        popupManager.OpenCancelSubsPopup(mainPurchaseItem);
        Close();
    }

}
