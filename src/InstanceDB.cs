/*
 * Keeps one scene-persistent component that downloads, caches and indexes the app's startup data.
 * That data covers characters, contents and packages, banners, app settings, text and image
 * config, purchase products and an atlas asset bundle. LoadAppData starts a chain of callbacks in
 * this order: character, contents pack, banner, text config, image config, and then the purchase
 * list and the asset bundle together. Each step fetches over HTTP and writes a DES-encrypted copy
 * on success; on an error or empty reply, or in offline mode, it reads that copy back. The
 * configLoadEnd flag, set near the end of the chain, releases the character sort coroutine, and
 * the lookup methods read the filled dictionaries and lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public class InstanceDB : MonoBehaviour
{
	private const string NET_INFO_CHARACTER = "character";
	private const string NET_INFO_CONTENTS_PACK = "contentspack";
	public  const string NET_INFO_APP_INFO = "appinfo";
	private const string NET_INFO_BANNER = "banner";
	private const string NET_INFO_TXT_DATA = "extratxt";
	private const string NET_INFO_IMG_DATA = "extraimg";
	private const string NET_INFO_PURCHASE_LIST = "inappproduct";
	
	/// <summary>
	/// Backing field for Instance; null until the first access creates or attaches the component.
	/// </summary>
	private static InstanceDB inst;
	
	public static InstanceDB Instance
	{
		get
		{
			// On first access, finds the "Instances" object or creates it, keeps it across scene
			// loads and adds this component to it; later accesses return the same component
			// without searching.
			if (inst == null)
			{
				GameObject obj = GameObject.Find("Instances");
				if (obj == null)
				{
					obj = new GameObject("Instances");
				}
				DontDestroyOnLoad(obj);
				
				inst = obj.AddComponent<InstanceDB>();
			}
			
			return inst;
		}
	}

	/// <summary>
	/// Set once SetCharacterData has run, after which further character data is ignored.
	/// </summary>
	private bool isCharacterLoadSuccess = false;
	/// <summary>
	/// Characters keyed by Id for lookup; character holds the same objects as a list whose order
	/// sortList may change.
	/// </summary>
	private Dictionary<string, CTPororoPhone> characterDic = new Dictionary<string, CTPororoPhone>();
	private List<CTPororoPhone> character = new List<CTPororoPhone> ();
	/// <summary>
	/// Filled from the image config with each "cache" key and its URL, then handed to ImgInfo.
	/// </summary>
	private Dictionary<string, string> cacheImgDic = new Dictionary<string, string>();

	/// <summary>
	/// 캐릭터 데이터를 설정한다.
	/// </summary>
	/// <param name="json">Json.</param>
	public void SetCharacterData(JSONObject json)
	{
		// Only the first payload is taken; a repeat call, for example from a second LoadAppData,
		// adds nothing.
		if (isCharacterLoadSuccess)
		{
			return;
		}

		foreach(JSONObject jsonObj in json.list)
		{
			CTPororoPhone _pororoPhoneData = new CTPororoPhone(jsonObj);
			// For a repeated Id the dictionary keeps the first object, while the list still gets
			// every entry.
			AddDictionaryData(characterDic, _pororoPhoneData.Id, _pororoPhoneData);
			character.Add(_pororoPhoneData);
		}
		
		// The sort needs mainitemlist_sort from the text config, which loads later in the chain,
		// so it runs as a coroutine that waits for configLoadEnd.
		StartCoroutine(sortList());
		
		isCharacterLoadSuccess = true;
	}
	
	/// <summary>
	/// 캐릭터 데이터 로드 성공 여부
	/// </summary>
	/// <value><c>true</c> if this instance is character load success; otherwise, <c>false</c>.</value>
	public bool IsCharacterLoadSuccess
	{
		get
		{
			return isCharacterLoadSuccess;
		}
	}
	
	/// <summary>
	/// 캐릭터를 가져온다.
	/// </summary>
	/// <returns>The character.</returns>
	/// <param name="id">Id.</param>
	public CTPororoPhone GetCharacter(string id)
	{
		// Returns null for an unknown id instead of throwing.
		if (characterDic.ContainsKey(id))
		{
			return characterDic[id];
		}
		
		return null;
	}
	
	/// <summary>
	/// Gets the character list.
	/// </summary>
	/// <returns>The character list.</returns>
	public List<CTPororoPhone> GetCharacterList()
	{
		// Returns the live list itself, so callers see the order sortList sets, and any change
		// they make to it changes the stored list.
		return character;
	}

	/// <summary>
	/// Picks one subfolder of the character's folder at random and looks up the contents whose id
	/// equals that folder name; returns null when the folder is missing or empty, or when no
	/// contents have that id.
	/// </summary>
	public CTPororoPhone GetRandomCharacter(CTPororoPhone pororoPhone)
	{
		DirectoryInfo[] dirs = GetCharacterDirectorys (pororoPhone);

		if (dirs == null || dirs.Length == 0) {
			return null;
		}

		// The int overload of Random.Range excludes the upper bound, so with 4 folders the index
		// is 0 to 3.
		int imgSelectid = UnityEngine.Random.Range(0,dirs.Length);
		
		return (CTPororoPhone)GetPhoneContents(dirs[imgSelectid].Name);
	}

	private DirectoryInfo[] GetCharacterDirectorys(CTPororoPhone pororoPhone)
	{
		// The folder path is built from the character id in upper case.
		DirectoryInfo di = new DirectoryInfo(CalnovexConfig.GetPororoPhoneFolder(pororoPhone.Id.ToUpper()));
		
		if (!di.Exists)
		{
			return null;
		}
		
		return di.GetDirectories();
	}
	
	public List<CTPororoPhone> GetCharacters()
	{
		// Returns a new list, so changes to it do not touch the stored characters; its order is
		// the dictionary's enumeration order, not the one sortList sets.
		return new List<CTPororoPhone>(characterDic.Values);
	}
	
	/// <summary>
	/// Reorders characters to match the comma-separated mainitemlist_sort from config. If the entry
	/// count differs from the character count, or a character's id is not in it, the list keeps its
	/// load order.
	/// </summary>
	IEnumerator sortList()
	{
		while (!configLoadEnd)
		{
			yield return null;
		}
		
		// A copy of the same length is needed because entries are written by index; with sort list
		// "B,A,C" and characters A,B,C, A goes to slot 1, B to 0 and C to 2, giving B,A,C.
		List<CTPororoPhone> tempList = new List<CTPororoPhone>();
		tempList.AddRange(character);

		// Split on commas with no trimming, so "A, B" yields " B", and a character with id "B"
		// would not match it.
		mainitem_sortlist = TxtInfo.Instance.mainitemlist_sort.Split(",".ToCharArray());
		
		Debug.Log("MAINITEM_SORTLIST : sortlist : "+ mainitem_sortlist.Length + " : character : " + character.Count + " : temp : " + tempList.Count);
		if (mainitem_sortlist == null || (mainitem_sortlist.Length == 0) || (mainitem_sortlist.Length != character.Count))
		{
			yield break;
		}
		
		for (int orgIndex = 0; orgIndex < character.Count; orgIndex++)
		{
			tempindex = GetListItemIndex(character[orgIndex].Id, mainitem_sortlist);
			// An id missing from the sort list leaves the order as it came.
			if (tempindex < 0)
			{
				yield break;
			}
			tempList[tempindex] = character[orgIndex];
		}

		// Copied back element by element so the list object returned by GetCharacterList stays the
		// same and only its order changes.
		for (int i = 0; i < character.Count; i++)
		{
			character[i] = tempList[i];
		}
	}

	/// <summary>
	/// Linear search with exact, case-sensitive string comparison; returns the first matching
	/// position or -1.
	/// </summary>
	private int GetListItemIndex(string id, string[] list)
	{
		for (int i = 0; i < list.Length; i++)
		{
			if (list[i] == id)
			{
				return i;
			}
		}
		
		return -1;
	}

	private CTPororoPhone temp;
	/// <summary>
	/// Working fields for sortList, kept between its iterations.
	/// </summary>
	private int tempindex;
	private string[] mainitem_sortlist;

	/// <summary>
	/// Adds only when the key is new, so the first value for a key wins and no exception is thrown
	/// on repeats.
	/// </summary>
	private void AddDictionaryData<T1, T2>(Dictionary<T1, T2> dic, T1 key, T2 tValue)
	{
		if (dic.ContainsKey(key))
		{
			return;
		}

		dic.Add(key, tValue);
	}

	/// <summary>
	/// Skips a value already in the list by List.Contains, which uses the type's equality.
	/// </summary>
	private void AddListData<T1>(List<T1> list, T1 tValue)
	{
		if (list.Contains(tValue))
		{
			return;
		}
		
		list.Add(tValue);
	}

	public void LoadCallHistory()
	{
		
	}
	
	/// <summary>
	/// 앱 데이터 리퀘스트 보내기
	/// 오프라인 상황에 대비해 파일로 저장함.
	/// </summary>
	public void LoadAppData()
	{
		// Starts the load chain with no warning popup.
		LoadAppData(null);
	}

	/// <summary>
	/// One flag per load stage; DataLoadEnded is true only once all five are set.
	/// </summary>
	private bool characterLoad = false;
	private bool contentsPackLoad = false;
	private bool appLoad = false;
	private bool bannerLoad = false;
	/// <summary>
	/// Set at several points: when either extra-data request fails, when the image config has no
	/// appConfigList, and by LoadAssetBundle or AtlasAssetLoad; sortList waits on it.
	/// </summary>
	private bool configLoadEnd = false;
	public bool DataLoadEnded
	{
		get {
			return characterLoad && contentsPackLoad && appLoad && bannerLoad && configLoadEnd;
		}
	}

	private void OpenNetworkWarningPopup(NetworkWarningPopup networkPopup)
	{
		// Switching to offline mode makes every later stage of the chain read its cached file
		// instead of making a request.
		AppData.IsOfflineMode = true;
		ExternalInterface.Instance.ShowMessage (InfoMessage.Instance.OFF_LINE_MESSAGE);
	}

	/// <summary>
	/// Set together with contentsPackLoad once the contents pack has been parsed.
	/// </summary>
	public bool IsContentsLoadEnd
	{
		get;
		set;
	}
	public void LoadAppData(NetworkWarningPopup networkPopup)
	{
		LoadCharacter(networkPopup);
	}
	
	private void LoadCharacter(NetworkWarningPopup networkPopup)
	{
		// In offline mode the cached file is used straight away; online, the request's callback
		// continues the chain, so the next stage starts only after the reply arrives.
		if (AppData.IsOfflineMode)
		{
			OpenNetworkWarningPopup(networkPopup);
			LoadCharacter(ReadFIle(NET_INFO_CHARACTER), networkPopup);
		}
		else
		{
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiCharacter(), false, delegate(string value) {
				// Either an empty reply or the text "error" counts as failure and the cached copy
				// is read; only a good reply replaces that copy.
				if (value == string.Empty || value == "error")
				{
					Debug.Log("network error :  GetApiCharacter");
					OpenNetworkWarningPopup(networkPopup);
					value = ReadFIle(NET_INFO_CHARACTER);
				}
				else 
				{
					SaveFile(NET_INFO_CHARACTER, value);
				}
				LoadCharacter(value, networkPopup);
			});
		}
	}
	
	private void LoadCharacter(string value, NetworkWarningPopup networkPopup)
	{
		// The parsed characters are set before the flag, and only then does the chain move on to
		// the contents pack.
		JSONObject json = new JSONObject(value);	
		SetCharacterData (json);
		
		characterLoad = true;
		LoadContentsPack(networkPopup);
	}
	
	/// <summary>
	/// Same fetch-or-cache pattern as LoadCharacter, continuing to the banner stage.
	/// </summary>
	private void LoadContentsPack(NetworkWarningPopup networkPopup)
	{
		if (AppData.IsOfflineMode)
		{
			LoadContentsPack(ReadFIle(NET_INFO_CONTENTS_PACK), networkPopup);
		}
		else
		{
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiContentsPack(), false, delegate(string value) {
				if (value == string.Empty || value == "error")
				{
					OpenNetworkWarningPopup(networkPopup);
					value = ReadFIle(NET_INFO_CONTENTS_PACK);
				}
				else 
				{
					SaveFile(NET_INFO_CONTENTS_PACK, value);
				}
				LoadContentsPack(value, networkPopup);
			});
		}
	}
	
	private void LoadContentsPack(string value, NetworkWarningPopup networkPopup)
	{
		JSONObject json = new JSONObject(value);
		SetContentsData (json);
		
		contentsPackLoad = true;
		IsContentsLoadEnd = true;
		LoadBanner(networkPopup);
	}
	
	/// <summary>
	/// Fetches app info with the same fallback to the cached file; it does not check offline mode,
	/// and the chain started by LoadAppData does not call it, so appLoad is set only when
	/// LoadApp(string, ...) runs.
	/// </summary>
	private void LoadApp(NetworkWarningPopup networkPopup)
	{
		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiApp(), false, delegate(string value) {
			if (value == "error" || value == string.Empty)
			{
				OpenNetworkWarningPopup(networkPopup);
				value = ReadFIle(NET_INFO_APP_INFO);
			}
			else
			{
				SaveFile(NET_INFO_APP_INFO, value);
			}
			LoadApp(value, networkPopup);
		});
	}
	
	public  void LoadApp(string jsonValue, NetworkWarningPopup networkPopup)
	{
		JSONObject json = new JSONObject(jsonValue);
		
		// The event block is optional; eventInfo stays as it was when the field is absent.
		if (json.GetField("event") != null)
		{
			SetEventInfo(new EventInfo(json.GetField("event")));
		}
		
		JSONObject eventPurchaseList = json.GetField("eventPurchase");

		foreach(JSONObject eventInfo in eventPurchaseList.list)
		{
			Util.Log ("EventPurchaseList : " + eventInfo.ToString());
			// Null entries in the array print as the text "null" and are skipped.
			if (eventInfo.ToString() == "null")
			{
				continue;
			}

			PurchasePopupInfo info = new PurchasePopupInfo(eventInfo);
			// A stored value of 1 under "inAppPurchasePopup+" plus the popup id means that popup
			// is not queued again.
			if (PlayerPrefs.GetInt("inAppPurchasePopup+"+info.Id, 0) == 1)
			{
				continue;
			}
			AddPurchasePopupInfo(new PurchasePopupInfo(eventInfo));
		}

		AppData.Instance.MarketUrl = Util.ToStringJSon(json, "url");
		AppData.Instance.PassGuideMax = Util.ToIntJSon(json, "pororo_pass_guide_max");
		AppData.Instance.PassGuideCount = Util.ToIntJSon(json, "pororo_pass_guide_count");
   		// The server's free point count is used only when the local value is zero or less, so an
   		// existing balance is kept.
   		if (AppData.Instance.PororoFreePoint <= 0)
    		{
        		AppData.Instance.PororoFreePoint = Util.ToIntJSon(json, "pororo_free_point");
    		}
    		AppData.Instance.ReviewMax = Util.ToIntJSon(json, "pororo_review_max");
    		AppData.Instance.ReviewCount = Util.ToIntJSon(json, "pororo_review_count");
		AppData.Instance.GiftJarMax = Util.ToIntJSon(json, "giftjar_max");
		AppData.Instance.GiftJarCount = Util.ToIntJSon(json, "giftjar_Count");
		FreeEventManager.Instance.SetFreePoint(json.GetField("freePointReward"));
		FreeEventManager.Instance.SetFreeCalls(json.GetField("freeCallTime"));
		
		AppData.Instance.AdYn = Util.ToStringJSon(json, "adYn");
		
		// The ad setting is passed on right after it is read.
		AppData.Instance.Admob(AppData.Instance.AdYn);
		appLoad = true;
	}
	
	private void LoadBanner(NetworkWarningPopup networkPopup)
	{
		if (AppData.IsOfflineMode)
		{
			// In offline mode no message is shown here; the cached file is read directly.
			LoadBanner(ReadFIle(NET_INFO_BANNER));
		}
		else
		{
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiBanner(), false, delegate(string value) {
				if (value == "error" || value == string.Empty)
				{
					OpenNetworkWarningPopup(networkPopup);
					value = ReadFIle(NET_INFO_BANNER);
				}
				else
				{
					SaveFile(NET_INFO_BANNER, value);
				}
				LoadBanner(value);
			});
		}
	}
	
	private void LoadBanner(string value)
	{
		// Text of two characters or fewer, such as an empty string or "[]", adds no banners, but
		// the flag is still set and the chain goes on to the config.
		if (value.Length > 2)
		{
			JSONObject json = new JSONObject(value);
		
			foreach(JSONObject bannerValue in json.list)
			{
				AddBanner(new BannerInfo(bannerValue));
			}
		}

		bannerLoad = true;
		LoadConfig();
	}
	
	private void LoadConfig()
	{
		if (AppData.IsOfflineMode)
		{
			LoadConfig(ReadFIle(NET_INFO_TXT_DATA));
		}
		else
		{
			// Text config comes from the extra-data API with "TXT"; on failure this sets
			// configLoadEnd and does not show the offline message or switch to offline mode.
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiExtraData("TXT"), false, delegate(string value) {
				if (value == "error" || value == string.Empty)
				{
					configLoadEnd = true;
					value = ReadFIle(NET_INFO_TXT_DATA);
				}
				else
				{
					SaveFile(NET_INFO_TXT_DATA, value);
				}
				LoadConfig(value);
			});
		}
	}
	
	private void LoadConfig(string value)
	{
		JSONObject confValue = new JSONObject(value);
		
		// Without appConfigList the text settings stay as they were and the chain goes straight on
		// to the image config.
		if(!confValue.HasField("appConfigList"))
		{
			LoadCacheImages();
			return;
		}
		
		JSONObject configlist = confValue.GetField("appConfigList");

		// Each value is copied into TxtInfo; the mainitemlist_sort read here is what sortList
		// waits for.
		TxtInfo.Instance.pororo_periodId = Util.ToStringJSon(configlist, "pororo_periodId");
        TxtInfo.Instance.pororotv_package  = Util.ToStringJSon(configlist, "pororotv_package");
        TxtInfo.Instance.pororotv_market_link  = Util.ToStringJSon(configlist, "pororotv_market_link");
        TxtInfo.Instance.pororo_subsId  = Util.ToStringJSon(configlist, "pororo_subsId");
        TxtInfo.Instance.in_app_exception_popup = Util.ToStringJSon(configlist, "in_app_exception_popup");
        TxtInfo.Instance.mainitemlist_sort = Util.ToStringJSon(configlist, "mainitemlist_sort");
        TxtInfo.Instance.vod_id_list = Util.ToStringJSon(configlist, "vod_id_list"); 
        TxtInfo.Instance.vod_release_contents_type = Util.ToStringJSon(configlist, "vod_release_contents_type"); 
        TxtInfo.Instance.vod_release_contents_range = Util.ToStringJSon(configlist, "vod_release_contents_range"); 

		string callCoinText = Util.ToStringJSon(configlist, "");
		// An empty text gives CallCoin 5; any other text goes through int.Parse, which throws on
		// text that is not a whole number.
		if (callCoinText == string.Empty)
		{
			AppData.Instance.CallCoin = 5;
		} else
		{
			AppData.Instance.CallCoin = int.Parse(callCoinText);
		}

		string exceptionListText = Util.ToStringJSon(configlist, "in_app_exception_list");
		// Splitting on commas and stopping at the first empty entry means "a,,b" adds only "a".
		foreach(string temp in exceptionListText.Split(','))
		{
			if (temp == string.Empty)
			{
				break;
			}
			TxtInfo.Instance.in_app_exception_list.Add(temp);
		}

		// subs_event is handed to SetSubsEvent before the image config loads.
		SetSubsEvent(Util.ToStringJSon(configlist, "subs_event"));

		LoadCacheImages();
	}
	
	public void SetSubsEvent(string value)
	{
		Debug.Log ("SetSubsEvent : " + value);
		// Entries are separated by '^', and each is a name and a value split by ',';
		// "reset,10^count,3" sets ResetPoint to "10" and Count to 3. Unknown names are ignored,
		// and a known name with no comma throws when its value is read.
		foreach(string val in value.Split('^'))
		{
			string[] subVal = val.Split (',');
			if (subVal[0] == "reset")
			{
				SubsEventManager.ResetPoint = subVal[1];
			} else if (subVal[0] == "count")
			{
				SubsEventManager.Count = int.Parse(subVal[1]);
			} else if (subVal[0] == "firstCall")
			{
				SubsEventManager.FirstCall = subVal[1];
			}
		}
	}
	
	private  void LoadCacheImages()
	{
		if (AppData.IsOfflineMode)
		{
			LoadCacheImages(ReadFIle(NET_INFO_IMG_DATA));
		}
		else
		{
			// Image config comes from the extra-data API with "IMG", with the same failure
			// handling as the text config.
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiExtraData("IMG"), false, delegate(string value) {
				if (value == "error" || value == string.Empty)
				{
					configLoadEnd = true;
					value = ReadFIle(NET_INFO_IMG_DATA);
				}
				else
				{
					SaveFile(NET_INFO_IMG_DATA, value);
				}
				LoadCacheImages(value);
			});
		}
	}

	private  void LoadCacheImages(string value)
	{
		JSONObject imgValue = new JSONObject(value);
		// Without appConfigList the image settings are skipped, but configLoadEnd is set and the
		// purchase list and asset bundle still load.
		if (!imgValue.HasField("appConfigList"))
		{
			configLoadEnd = true;
			LoadPurchaseList ();
			Instance.LoadAssetBundle();
			return;
		}
		
		JSONObject imglist = imgValue.GetField("appConfigList");

		foreach (string keyname in imglist.keys)
		{
			// Keys of the form "zip,cache,name" name a file to download into the cache folder; the
			// key's value is the URL.
			if(keyname.StartsWith("zip") == true)//파일 일괄 처리 
			{
				string[] sd = keyname.Split(',');
				
				// Keys with fewer than three comma-separated parts are ignored.
				if (sd.Length < 3)
					continue;

			    if (sd[1] == "cache")
				{
				    DirectoryInfo sourcePath = new DirectoryInfo(CalnovexConfig.CacheFolder);
					
				    // A file already present whose name is the given name plus a dot and any
				    // extension means no download is queued.
				    if (sourcePath.GetFiles(sd[2] + ".*").Length > 0)
					continue;

					Debug.Log (keyname);
					DownloadManager.Instance.AddDownloadInfo(new DownloadInfo(sd[2], string.Empty, Util.ToStringJSon(imglist, keyname), 0, FileType.Cache));
				}
			}
		}
		
		foreach (string keyname in imglist.keys)
		{
			if(keyname.StartsWith("cache") == true)
			{
				// PlayerPrefs stores, under the same key, the URL used last time; the cached
				// file's name is the last path segment of that URL, so a stored URL ending in
				// "/img/b.png" gives "b.png".
				string url = Util.ToStringJSon(imglist, keyname);
				string fileName = PlayerPrefs.GetString(keyname, string.Empty);
				string changeValFilename = fileName.Substring(fileName.LastIndexOf("/")+1, fileName.Length - (fileName.LastIndexOf("/")+1));

				// When the URL has changed, the file for the old URL is deleted from the cache
				// folder and the new URL is stored.
				if(fileName != url ) 
				{
					if (fileName != string.Empty || File.Exists(CalnovexConfig.CacheFolder + changeValFilename))
					{
						File.Delete(CalnovexConfig.CacheFolder + changeValFilename);
					}

					PlayerPrefs.SetString(keyname, url);
					PlayerPrefs.Save ();
				}
				
				// Every "cache" key is recorded, whether or not its URL changed.
				cacheImgDic.Add(keyname, url);
			}
		}
		
		ImgInfo.Instance.SetChangableCacheImageDic(cacheImgDic);

		ImgInfo.Instance.review_message = Util.ToStringJSon(imglist, "review_message");
		ImgInfo.Instance.image_asset_bundle  = Util.ToStringJSon(imglist, "image_asset_bundle");
		ImgInfo.Instance.restore_button  = Util.ToStringJSon(imglist, "restore_button");
		ImgInfo.Instance.exit_event_popup  = Util.ToStringJSon(imglist, "exit_event_popup");
		ImgInfo.Instance.subs_event_popup  = Util.ToStringJSon(imglist, "subs_event_popup");
		ImgInfo.Instance.subs_event_popup_2  = Util.ToStringJSon(imglist, "subs_event_popup_2");
		ImgInfo.Instance.free_coin_message  = Util.ToStringJSon(imglist, "image,popup,V2CoinGiftPopup");

		Debug.Log (ImgInfo.Instance.image_asset_bundle);
		// The whole image config is also passed to ImgInfo as a dictionary.
		ImgInfo.Instance.SetPurchaseDisableDic(imglist.ToDictionary());
		
		// The purchase list request and the asset bundle load both start here; neither waits for
		// the other.
		LoadPurchaseList ();
		Instance.LoadAssetBundle();
	}
	
	public EventInfo GetEventInfo()
	{
		return eventInfo;
	}
	
	private void SetEventInfo(EventInfo eventInfo)
	{
		this.eventInfo = eventInfo;
	}

	private EventInfo eventInfo;
	#region pororoPhone
	public  void SetContentsData(JSONObject json)
	{
		// As with characters, only the first contents payload is taken.
		if (isContentsLoadSuccess)
		{
			return;
		}

		// Contents come from the "pororoPhone" array and packages from "package_bundle".
		AddContents(json, "pororoPhone");
		AddPackage(json.GetField("package_bundle"));
		
		isContentsLoadSuccess = true;
	}
	
	private  void AddContents(JSONObject jsonObj, string key)
	{
		JSONObject jsonList = jsonObj.GetField (key);

		// Maps each group id to the contents in that group, in payload order.
		Dictionary<string, List<Contents>> contList = new Dictionary<string, List<Contents>>();
		
		for (int i = 0; i < jsonList.list.Count; i++)
		{
			JSONObject json = jsonList.list[i];

			AddListData(contList, NewContents(json, key));
		}

		// Stored under the array key, so GetContents("pororoPhone") returns this map.
		contentsDic.Add (key, contList);
	}
	
	private void AddPackage(JSONObject json)
	{
		Debug.Log ("AddPackage key name : " + json.ToString());

		for (int i = 0; i < json.list.Count; i++)
		{
			JSONObject packageData = json.list[i];
			Package package = new Package(packageData);
			
			if (packageDic.ContainsKey(package.Id))
			{
				continue;
			}

			// Ids without '_' would fail in Substring, because IndexOf returns -1, so they are skipped
			// as an empty id is.
			if (package.Id == string.Empty || package.Id.IndexOf('_') < 0)
			{
				continue;
			}

			// The package is stored under the upper-cased text before the first '_', so id
			// "abc_01" is kept under "ABC".
			string packageKey = package.Id.Substring(0, package.Id.IndexOf('_')).ToUpper();
			packageDic.Add (packageKey, package);
			
			package.Refresh();
		}

	}
	
	private void AddListData(Dictionary<string, List<Contents>> contDic, Contents contents)
	{
		List<Contents> cont = null;
		
		// Creates the group list the first time a group id is seen; every item is also indexed by
		// its own id in pororoContentsDic, keeping the first one.
		if (contDic.ContainsKey(contents.GroupId))
		{
			cont = contDic[contents.GroupId];
		}
		else
		{
			cont = new List<Contents>();
			contDic.Add (contents.GroupId, cont);
		}

		if (!pororoContentsDic.ContainsKey(contents.Id))
		{
			pororoContentsDic.Add (contents.Id, contents);
		}

		AddListData<Contents>(cont, contents);
	}
	
	private Contents NewContents(JSONObject json, string key)
	{
		// Every item is built as CTPororoPhone whatever the key is; GetRandomCharacter casts
		// lookups back to that type.
		return new CTPororoPhone(json);
	}
	
	public Dictionary<string, List<Contents>> GetContents(string key)
	{
		if (contentsDic.ContainsKey(key))
		{
			return contentsDic[key];
		}
		
		return null;
	}
	
	public Package GetPackage(string id)
	{
		// Returns the first package whose key equals id or which includes an item with that id,
		// checked in the dictionary's enumeration order.
		foreach(KeyValuePair<string, Package> pair in packageDic)
		{
			if (pair.Key == id)
			{
				return pair.Value;
			}
			
			if (pair.Value.IsIncludeItem(id))
			{
				return pair.Value;
			}
		}
		
		return null;
	}

		private bool isContentsLoadSuccess = false;
		private Dictionary<string, Dictionary<string, List<Contents>>> contentsDic = new Dictionary<string, Dictionary<string, List<Contents>>>();
		private Dictionary<string, Package> packageDic = new Dictionary<string, Package>();
		private Dictionary<string, Contents> pororoContentsDic = new Dictionary<string, Contents>();

#endregion
#region RA 정보
	public string tmp_reward_recommend{get;set;}
	public void SetInstalledApp()
	{
		// The platform returns installed app ids as one '^'-separated string; each new id is added
		// once.
		string[] items = ExternalInterface.Instance.GetInstalledAppList().Split('^');
		
		if (items == null || items.Length <= 0)
		{
			return;
		}
		
		foreach(string item in items)
		{
			if (!installedApps.Contains(item))
			{
				installedApps.Add(item);
			}
		}
	}

	public RAItem GetRAItemInfo(string key)
	{
		if (raItemDic.ContainsKey(key))
		{
			return raItemDic[key];
		}

		return null;
	}
	public void AddRecommendApp(int category, RAItem raItem)
	{
		// An item is registered only the first time its id is seen; the installed check and the
		// category list update run on every call.
		if (!raItemDic.ContainsKey(raItem.Id))
		{
			raItemDic.Add(raItem.Id, raItem);
		}

		if (installedApps.Contains(raItem.StoreAppId))
		{
			raItem.IsInstalled = true;
		}

		AddRAItemList(GetRAItemList(category), raItem.Id);
	}
	
	public void SetCompleteApp(string id)
	{
		// Unknown ids are ignored.
		if (!raItemDic.ContainsKey(id))
		{
			return;
		}

		raItemDic[id].IsClosed = true;
	}
	
	public List<string> GetRAItemList(int category)
	{
		// Any category other than the four known ones falls back to the education list.
		if (category == RecommendAppPopup.RA_CATEGORY_EDUCATION)
		{
			return raEduList;
		}
		else if (category == RecommendAppPopup.RA_CATEGORY_TALE)
		{
			return raTaleList;
		}
		else if (category == RecommendAppPopup.RA_CATEGORY_PLAY)
		{
			return raPlayList;
		}
		else if (category == RecommendAppPopup.RA_CATEGORY_ANIMATION)
		{
			return raAniList;
		}

		return raEduList;
	}
	
	public void AddRAItemList(List<string> raList, string id)
	{
		if (raList.Contains(id))
		{
			return;
		}

		raList.Add(id);
	}
	
	private Dictionary<string, RAItem> raItemDic = new Dictionary<string, RAItem>();
	private List<string> raEduList = new List<string>();
	private List<string> raTaleList = new List<string>();
	private List<string> raPlayList = new List<string>();
	private List<string> raAniList = new List<string>();
		private List<string> installedApps = new List<string>();
#endregion
#region 배너 정보
	/// <summary>
	/// Banners are handed out first in, first out.
	/// </summary>
	private List<BannerInfo> bannerList = new List<BannerInfo>();
	
	public void AddBanner(BannerInfo bannerInfo)
	{
		if (bannerList.Contains(bannerInfo))
		{
			return;
		}
		
		bannerList.Add(bannerInfo);
	}
	
	/// <summary>
	/// Removes and returns the oldest banner, or null when none is left.
	/// </summary>
	public BannerInfo GetAndRemoveBanner()
	{
		if (bannerList.Count <= 0)
		{
			return null;
		}
		
		BannerInfo banner = bannerList[0];
		bannerList.RemoveAt(0);
		
		return banner;
	}
#endregion
#region 상품 팝업 정보
	/// <summary>
	/// Purchase popups queued by LoadApp, returned oldest first and removed as they are taken.
	/// </summary>
	private List<PurchasePopupInfo> purchasePopupInfoList = new List<PurchasePopupInfo>();
	public void AddPurchasePopupInfo(PurchasePopupInfo purchasePopupInfo)
	{
		if (purchasePopupInfoList.Contains(purchasePopupInfo))
		{
			return;
		}
		
		purchasePopupInfoList.Add(purchasePopupInfo);
	}

	public PurchasePopupInfo GetAndRemovePurchasePopup()
	{
		if (purchasePopupInfoList.Count <= 0)
		{
			return null;
		}
		
		PurchasePopupInfo info = purchasePopupInfoList[0];
		purchasePopupInfoList.RemoveAt(0);
		
		return info;
	}
#endregion

	#region Keypad
	private List<string> audioListName = new List<string>();
	private List<AudioClip> audioList = new List<AudioClip>();
	DirectoryInfo[] keypadDirs;
	FileInfo[] keypadFiles;

	/// <summary>
	/// Adds the name of each subfolder of the keypad folder to audioListName and returns that list;
	/// a missing folder throws, and with no subfolders the log line's read of index 0 throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public List<string> GetKeypadLists()
	{
		keypadDirs = GetKeypadDirectorys ();
		for (int i = 0; i < keypadDirs.Length; i++)
		{
			audioListName.Add (keypadDirs [i].Name);
		}
		Debug.Log ("audioLISTNAMEadd"+audioListName[0]);
		return audioListName;

	}
	/// <summary>
	/// Loads each file in the named keypad subfolder through a file URL and appends its clip to
	/// audioList, which is returned.
	/// </summary>
	public List<AudioClip> GetKeypadAudioList(string dirPath)
	{
		keypadFiles = GetKeypadAudioDirectorys (dirPath);
		for (int i = 0; i < keypadFiles.Length; i++)
		{
			WWW www = new WWW("file://" + keypadFiles.GetValue(i));
			audioList.Add(www.audioClip);
		}
		return audioList;
	}
	
	private DirectoryInfo[] GetKeypadDirectorys()
	{
		DirectoryInfo di = new DirectoryInfo(CalnovexConfig.KeypadFolder);
		
		if (!di.Exists)
		{
			throw new Exception(CalnovexConfig.KeypadFolder + " : Directory not found!!");
		}
		
		return di.GetDirectories();
	}
	private FileInfo[] GetKeypadAudioDirectorys(string dirPath)
	{
		// dirPath is joined to KeypadFolder with no separator added before it and a slash after;
		// the names returned by GetKeypadLists fit this.
		DirectoryInfo di = new DirectoryInfo(CalnovexConfig.KeypadFolder + dirPath + "/");
		if (!di.Exists)
		{
			throw new Exception(CalnovexConfig.KeypadFolder + dirPath + "/" + " : Directory not found!!");
		}
		return di.GetFiles();
	}
	#endregion

	public Contents GetPhoneContents(string id)
	{
		// Looks up contents by id across every group; returns null for an unknown id.
		if (!pororoContentsDic.ContainsKey(id))
		{
			return null;
		}
		
		return pororoContentsDic[id];
	}

#region staticImagePurahse
	
	private Dictionary<string, MainPurchaseItem> mPurchaseInfo = new Dictionary<string, MainPurchaseItem>();
	
	public Dictionary<string, MainPurchaseItem> GetEventPurchaseList()
	{
		return mPurchaseInfo;
	}
	
	/// <summary>
	/// The product list follows the same fetch-or-cache pattern, but a failed request does not
	/// switch to offline mode.
	/// </summary>
	private void LoadPurchaseList()
	{
		if (AppData.IsOfflineMode)
		{
			SetPurchaseInfo(new JSONObject(ReadFIle(NET_INFO_PURCHASE_LIST)));
		}
		else
		{
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiInAppProduct(), false, delegate(string value) {
				if (value == "error" || value == string.Empty)
				{
					value = ReadFIle(NET_INFO_PURCHASE_LIST);
				}
				else
				{
					SaveFile(NET_INFO_PURCHASE_LIST, value);
				}
				SetPurchaseInfo(new JSONObject(value));
			});
		}
	}
	
	public MainPurchaseItem GetPurchaseItem(string id)
	{
		if (mPurchaseInfo.ContainsKey(id))
		{
			return mPurchaseInfo[id];
		}
		
		return null;
	}
	
	private void SetPurchaseInfo(JSONObject json)
	{
		// The first product for each id is kept; later duplicates are ignored.
		foreach (JSONObject obj in json.list)
		{
			MainPurchaseItem pc = new MainPurchaseItem(obj);
			if (!mPurchaseInfo.ContainsKey(pc.Id))
			{
				mPurchaseInfo.Add(pc.Id, pc);
			}
		}
	}
#endregion
	
	public void SaveFile(string fileName, string netValue)
	{
		// Cached replies are stored DES-encrypted through Crypt, with the NET_INFO name as the
		// file name.
		Util.WriteTextInfos(fileName, Crypt.DESEncrypt(netValue));
	}
	
	public string ReadFIle(string fileName)
	{
		string fileValue = Util.ReadTextInfos(fileName);
		
		// Empty text, as when nothing was saved, is returned without decryption.
		if (fileValue != string.Empty)
		{
			fileValue = Crypt.DESDecrypt(fileValue);
		}
		Util.Log(fileValue);
		return fileValue;
	}

	bool isAtlasLoaded = false;
	public bool isFirstStart = false;
	public bool isAtlasInit = false;
	public void GetAtlasAssetBundle()
	{
		StartCoroutine(GetAssetBundle());
	}
	
	public void LoadAssetBundle()
	{
		// Only the first call checks the bundle; later calls just mark config loading as ended.
		if (!isFirstStart)
		{
			Debug.Log("GetAtlasAssetBundle : " + CalnovexConfig.GetAssetBundlePath());
			FileInfo atlasInfo = new FileInfo(CalnovexConfig.GetAssetBundlePath());
			// The bundle is downloaded when the stored ASSETERROR text is not empty, including the
			// first run, where nothing is stored and the default "X" comes back, or when the
			// bundle file is missing; otherwise the file on disk is used.
			if( PlayerPrefs.GetString("ASSETERROR", "X") != string.Empty || !atlasInfo.Exists )
			{
				Debug.Log("AtlasAssetLoad");
				StartCoroutine(AtlasAssetLoad());
			}
			else
			{
				configLoadEnd = true;
			}
			isFirstStart = true;
		}
		else
		{
			configLoadEnd = true;
		}
	}
	
	/// <summary>
	/// Loads the bundle from the local file, instantiates the three atlases from it for
	/// AtlasConfig, then sets isAtlasInit.
	/// </summary>
	private IEnumerator GetAssetBundle()
	{
		Debug.Log("AtlasAssetLoad : " + CalnovexConfig.GetAssetBundlePath());
		using (WWW assetWWW = new WWW("file:///" + CalnovexConfig.GetAssetBundlePath()))
		{
			while(!assetWWW.isDone)
			{
				// Yields one frame at a time until the file read completes.
				yield return null;
			}
			
			if(assetWWW.isDone)
			{
				AssetBundle asset = assetWWW.assetBundle;
				AtlasConfig.Instance.AsAlarm = SetAssetToAtlas(asset, "AsAlarm");
				AtlasConfig.Instance.AsCommonPopup = SetAssetToAtlas(asset, "AsCommonPopup");
				AtlasConfig.Instance.AsPurchasePopup = SetAssetToAtlas(asset, "AsPurchsePopup");
				isAtlasInit = true;
			}
			
			yield return assetWWW;
		}
	}
	
	private UIAtlas SetAssetToAtlas(AssetBundle asset, string prefabName)
	{
		// Loads the named asset as a UIAtlas from the bundle and returns an instantiated copy.
		return Instantiate(asset.Load(prefabName, typeof(UIAtlas))) as UIAtlas;
	}

	private string MakeDownloadPath(string webPath)
	{
		return webPath;
	}
	
	private IEnumerator AtlasAssetLoad()
	{
		Debug.LogError (WebAsync.GetUrl(false, MakeDownloadPath(ImgInfo.Instance.image_asset_bundle)));

		using (WWW assetWWW = new WWW(WebAsync.GetUrl(false, MakeDownloadPath(ImgInfo.Instance.image_asset_bundle))))
		{
			while(!assetWWW.isDone)
			{
				yield return null;
			}
			
			// The request's error text is stored so the next start can tell whether to download
			// again.
			PlayerPrefs.SetString("ASSETERROR", assetWWW.error);
			PlayerPrefs.GetString("ASSETERROR");
			
			// A failed request leaves the bundle on disk as it was.
			if (string.IsNullOrEmpty(assetWWW.error))
			{
				SaveAssetBundle(assetWWW.bytes);
			}
			else
			{
				isAtlasLoaded = true;
			}
			
			// configLoadEnd is only set after the bundle has been written to disk, or the request failed.
			while (!isAtlasLoaded)
			{
				yield return null;
			}

			configLoadEnd = true;
		}
	}

	private void SaveAssetBundle(byte[] byteData)
	{
		// FileMode.Create overwrites any existing bundle file.
		FileStream fs = new FileStream(CalnovexConfig.GetAssetBundlePath(), FileMode.Create);
		fs.Seek(0, SeekOrigin.Begin);
		fs.Write(byteData , 0 , byteData.Length);
		fs.Close();

		// Setting isAtlasLoaded releases the wait loop in AtlasAssetLoad.
		isAtlasLoaded = true;
	}
}
