/*
 * Loads recommended-app data for categories 1 to 4, one request at a time: each response callback
 * stores the parsed items in InstanceDB and then requests the next category, so the requests run
 * strictly in order. After the last category it fetches the list of apps whose reward is already
 * done, marks them complete and sets loadingSuccess. It then checks for a pending app id saved in
 * PlayerPrefs and, if that app is now installed, sends its reward and flags the item. Reward and
 * popup calls are passed on to appManager, and RAItem holds one app's fields read from JSON.
 */
using UnityEngine;
using System;

public class RecommendAppPopup : BasePanelManager
{
    #region dummy
    public override void PororoCall(CTPororoPhone character)
    {
    }

    public override void PickUp()
    {
    }

    public override void HangUp(MenuType menuType)
    {
    }

    public override void OpenMenu(MenuType menuType)
    {
    }
    #endregion
    
    /// <summary>
    /// The highest category id that is fetched; the category after it ends the chain.
    /// </summary>
    private const int MAX_CATEGORY_NUMBER = 4; 

    public const int RA_CATEGORY_EDUCATION = 1;
    public const int RA_CATEGORY_TALE = 2;
    public const int RA_CATEGORY_PLAY = 3;
    public const int RA_CATEGORY_ANIMATION = 4;

    /// <summary>
    /// PlayerPrefs key holding the id of an app still waiting for its install reward; it is read
    /// only after the point list has loaded.
    /// </summary>
    public const string TMP_REWARD_RECOMMEND_KEY = "tmp_reward_recommendAppId";
    public static string rewardType = string.Empty;

    public RecommendAppMenu recAppMenu;           // 카테고리 별 메뉴
    public PointRewardItem kakaoReward;           // 보상형 카카오 검색 썸네일 객체 

    bool loadingSuccess;

    void Start()
    {
        // Both objects are handed this popup before any data loads, and installed apps are
        // recorded once before the first request at category 1.
        kakaoReward.SetRecommendManager(this);
        recAppMenu.SetRecommendAppPopup(this);
        InstanceDB.Instance.SetInstalledApp(); // 최초 1번 설치한 어플에 대한 체크 

        SetRecommendApp(RA_CATEGORY_EDUCATION);
    }

    // 추천앱들 값 다 불러옴
    void SetRecommendApp(int category)
    {
        // Once the point list has loaded, no further requests start.
        if (loadingSuccess) return;

        // For example, category 4's callback calls with 5, and since 5 > 4 the point list is
        // fetched instead.
        if (category > MAX_CATEGORY_NUMBER)
        {
            // 앱에 대한 포인트 리스트 다 불러옴, 데이터 넣기 완료 
            PointCompleteApp();
            return;
        }

        HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiRecommendApp(category), false,
            (value) =>
            {
                // An empty or null response returns without recursing, so later categories and the
                // point list are not requested and loadingSuccess stays false.
                if (value == string.Empty || value == null) return;

                JSONObject json = new JSONObject(value);

                foreach (JSONObject j in json.list)
                {
                    if (j == null) continue;
                    // Entries that serialize as the text null are skipped, along with null
                    // references.
                    if (j.ToString().Equals("null")) continue;

                    InstanceDB.Instance.AddRecommendApp(category, new RAItem(j));
                }

                // The next request starts only inside this callback, which keeps the categories in
                // order.
                SetRecommendApp(category + 1);
            }
        );
    }

    // 앱에 대한 포인트 리스트 다 불러옴, 데이터 넣기 완료 
    void PointCompleteApp()
    {
        HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiPointReward(), false,
            (value) =>
            {
                if (value == string.Empty || value == null) return;

                JSONObject json = new JSONObject(value);

                foreach (JSONObject j in json.list)
                {
                    // Each entry's recommendAppId marks that app as already rewarded.
                    InstanceDB.Instance.SetCompleteApp(Util.ToStringJSon(j, "recommendAppId"));
                }

                // Set before the pending-reward check, so later calls to SetRecommendApp return at
                // once.
                loadingSuccess = true;

                string tmpGet = PlayerPrefs.GetString(TMP_REWARD_RECOMMEND_KEY, string.Empty);
                if (tmpGet != string.Empty)
                {
                    RAItem item = InstanceDB.Instance.GetRAItemInfo(tmpGet);
                    // The reward is sent only when the stored item exists and its store id reports
                    // as installed.
                    if (item != null && ExternalInterface.Instance.IsInstalledApp(item.StoreAppId))
                    {
                        SendRewardServer("RECOMMEND_APP", item.Id);
                        item.IsClosed = true;
                        item.IsInstalled = true;

                        InstanceDB.Instance.tmp_reward_recommend = string.Empty;
                    }
                }
            }
        );
    }

    public void SendRewardServer(string code)
    {
        // "0" is sent as the app id when no app is tied to the reward.
        SendRewardServer(code, "0");
    }

    public void SendRewardServer(string code, string appId)
    {
        appManager.SendRewardServer(code, appId);
    }

    public void OpenKakaoPopup()
    {
        appManager.OpenKakaoPopup();
    }

    void Close()
    {
        Debug.Log("AAA");
        gameObject.SetActive(false);
    }
}

/// <summary>
/// One recommended app read from a JSON object; all fields except IsClosed and IsInstalled are
/// fixed at construction.
/// </summary>
public class RAItem
{
    private string id;
    private string name;
    private string link;
    private int point;     
    private string image;
    private string recommendAppId;
    private string storeAppId;
    private string curl;
    private int download;

    private bool isClosed;

    public RAItem(JSONObject json)
    {
        // Id and RecommendAppId are both read from recommendAppId, so they hold the same value.
        id = Util.ToStringJSon(json, "recommendAppId");
        name = Util.ToStringJSon(json, "name");
        link = Util.ToStringJSon(json, "link");
        point = Util.ToIntJSon(json, "point");
        image = Util.ToStringJSon(json, "image");
        recommendAppId = Util.ToStringJSon(json, "recommendAppId");
        storeAppId = Util.ToStringJSon(json, "storeAppId");
        curl = Util.ToStringJSon(json, "curl");
        download = Util.ToIntJSon(json, "download");
    }

    public override string ToString()
    {
        return string.Format("[RAItem: Curl={0}, Download={1}, Id={2}, Image={3}, Link={4}, Name={5}, Point={6}, RecommendAppId={7}, StoreAppId={8}]", Curl, Download, Id, Image, Link, Name, Point, RecommendAppId, StoreAppId);
    }

    public string Curl
    {
        get
        {
            return curl;
        }
    }

    public int Download
    {
        get
        {
            return download;
        }
    }

    public string Id
    {
        get
        {
            return id;
        }
    }

    public string Image
    {
        get
        {
            return image;
        }
    }

    public string Link
    {
        get
        {
            return link;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }
    }

    public int Point
    {
        get
        {
            return point;
        }
    }

    public string RecommendAppId
    {
        get
        {
            return recommendAppId;
        }
    }

    public string StoreAppId
    {
        get { return storeAppId; }
    }

    public bool IsClosed
    {
        get { return isClosed; }
        set { isClosed = value; }
    }

    /// <summary>
    /// Set to true together with IsClosed after a pending reward is sent for this app.
    /// </summary>
    public bool IsInstalled { get; set; }
}
