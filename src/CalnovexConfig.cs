/*
 * Static settings hub: SetInfos stores device id, market and version. On its first call only, it
 * also builds a root folder and its dot-prefixed subfolders, which the folder getters and path
 * helpers append names to. Request paths for a remote service are built from appId, market,
 * deviceId, version and os, and many are cached in static fields on first use, so SetInfos must
 * run before them or they keep empty segments. Several content version strings live in PlayerPrefs
 * and default to "0". Before SetInfos every folder getter returns an empty string.
 */
using System.IO;

public class CalnovexConfig {
	/// <summary>
	/// Each subfolder name ends with a slash so the helpers below can append a child name or file
	/// path without adding a separator.
	/// </summary>
	private const string CHARACTER_FOLDER = ".character/";
	private const string INTRODUCE_FOLDER = ".introduce/";
	private const string VOD_FOLDER = ".vod/";
	private const string SONG_FOLDER = ".song/";
	private const string SITUATION_FOLDER = ".situation/";
	private const string KEYPAD_FOLDER = ".keypad/";
	private const string CACHE_FOLDER = ".cache/";
	private const string PORORO_FOLDER = ".pororoPhone/";

	private const string OS = "Android";

	public const string CHARACTER_INFO = "characterInfo.txt";

	public CalnovexConfig() {}

	/// <summary>
	/// appId is never reassigned in this class, and deviceId keeps its initial value until SetInfos
	/// replaces it.
	/// </summary>
	private static string appId = "pororo";
	private static string deviceId = "1234";
	private static string market = string.Empty;
	private static string version = string.Empty;
	/// <summary>
	/// os stays empty until SetInfos copies the OS constant into it, so os-based paths built
	/// earlier contain an empty segment.
	/// </summary>
	private static string os = string.Empty;
	private static string keypadFolder = string.Empty;
	private static string pororoPhoneFolder = string.Empty;
	private static string rootFolder = string.Empty;
	private static string characterFolder = string.Empty;
	private static string introduceFolder = string.Empty;
	private static string vodFolder = string.Empty;
	private static string songFolder = string.Empty;
	private static string situationFolder = string.Empty;
	private static string cacheFolder = string.Empty;
	private static string dataFileFolder = string.Empty;
	/// <summary>
	/// Cache fields for request paths: an empty value means not built yet, and once set each is
	/// returned as is, even if SetInfos later changes market, version or deviceId.
	/// </summary>
	private static string apiApp = string.Empty;
	private static string apiInit = string.Empty;
	private static string apiCharacter = string.Empty;
	private static string apiAccount = string.Empty;
	private static string apiContentsPack = string.Empty;
	private static string apiInAppProduct = string.Empty;
	private static string apiPurchase = string.Empty;
	private static string apiRecommendApp = string.Empty;
	private static string apiPointReward = string.Empty;
	private static string apiBanner = string.Empty;
	private static string apiRegPush = string.Empty;
	private static string apiDeletePush = string.Empty;
	private static string apiCallList = string.Empty;
	private static string apiCancelSubs = string.Empty;

	/// <summary>
	/// deviceId, market, version and os are overwritten on every call, but the folder fields are
	/// computed only while rootFolder is still empty, so a second call leaves every folder path
	/// unchanged.
	/// </summary>
	public static void SetInfos(string devId, string mk, string ver){
		deviceId = devId;
		market = mk;
		version = ver;
		os = OS;

		if (rootFolder != string.Empty) {
			return;
		}

		// In the editor the root is the GetRootPath line with the app subfolder appended directly,
		// so that line needs its own trailing slash: "D:/work/" works, "D:/work" would fuse the
		// names. On a device the root is persistentDataPath plus a slash and the subfolder.
		if (UnityEngine.Application.isEditor) {
			rootFolder = GetRootPath () + "pororo/";
		} else {
			rootFolder = UnityEngine.Application.persistentDataPath + "/pororo/";
		}

		// dataFileFolder follows the same rule, so it always equals rootFolder; in the editor this
		// reads the config file a second time.
		if (UnityEngine.Application.isEditor) {
			dataFileFolder = GetRootPath () + "pororo/";
		} else {
			dataFileFolder = UnityEngine.Application.persistentDataPath + "/pororo/";
		}

		// Each subfolder is rootFolder plus its constant, so a root ending in ".../x/" gives
		// ".../x/.keypad/" for the keypad folder.
		keypadFolder = rootFolder + KEYPAD_FOLDER;
		characterFolder = rootFolder + CHARACTER_FOLDER;
		introduceFolder = rootFolder + INTRODUCE_FOLDER;
		vodFolder = rootFolder + VOD_FOLDER;
		pororoPhoneFolder = rootFolder + PORORO_FOLDER;
		songFolder = rootFolder + SONG_FOLDER;
		situationFolder = rootFolder + SITUATION_FOLDER;
		cacheFolder = rootFolder + CACHE_FOLDER;
	}

	/// <summary>
	/// Returns, unchanged, the first line of the path config file under Application.dataPath that
	/// does not start with "#", skipping "#" lines as comments. A missing file makes the
	/// StreamReader constructor throw, and a file with only "#" lines ends with ReadLine returning
	/// null and StartsWith throwing NullReferenceException.
	/// </summary>
	private static string GetRootPath(){
		string rootPath = string.Empty;
		using (StreamReader sr = new StreamReader (UnityEngine.Application.dataPath + "/Data/LocalConfig/path_config.txt")) {
			while(true){
				rootPath = sr.ReadLine ();
				if (!rootPath.StartsWith ("#")) {
					break;
				}
			}
		}
		return rootPath;
	}

	public static string RootFolder {
		get {
			return rootFolder;
		}
	}

	public static string CharacterFolder {
		get {
			return characterFolder;
		}
	}

	public static string KeypadFolder {
		get {
			return keypadFolder;
		}
	}

	//----character Path----
	//Character
	public static string GetCharacterCallFolder(string character){
		// For character "cat" this gives characterFolder + "cat/call/"; the end, link and idle
		// helpers follow the same pattern with their own last segment.
		return characterFolder + character + "/call/";
	}

	//Character
	public static string GetCharacterEndFolder(string character){
		return characterFolder + character + "/end/";
	}

	public static string GetCharacterLinkFolder(string character, AssetType assetType){
		return characterFolder + character + "/link/";
	}

	//Friend Character
	public static string GetCharacterFolder(string filePath){
		// filePath is appended without a separator, so it must be relative to the character
		// folder.
		return characterFolder + filePath;
	}

	//Character
	public static string GetCharacterIdleFolder(string character){
		return characterFolder + character + "/idle/";
	}

	//----introduce Path----
	//Introduce
	public static string IntroduceFolder {
		get {
			return introduceFolder;
		}
	}

	//Model Introduce
	public static string GetCharacterModelFolder(string character){
		// Model and introduce folders sit under introduceFolder rather than characterFolder.
		return introduceFolder + character + "/model/";
	}

	//Normal Introduce
	public static string GetCharacterIntroduceFolder(string character){
		return introduceFolder + character + "/introduce/";
	}

	//----VOD(edu_play) Path----
	public static string VodFolder {
		get {
			return vodFolder;
		}
	}

	public static string PororoPhoneFolder {
		get {
			return pororoPhoneFolder;
		}
	}

	//----pororophone Path
	public static string GetPororoPhoneFolder (string filePath) {
		return pororoPhoneFolder + filePath;
	}

	//----VOD Path-----
	public static string GetVodFolder(string filePath){
		return vodFolder + filePath;
	}

	public static bool IsExistFile(Contents contents){
		// Checks the directory that GetFolder returns; for any FileType GetFolder does not map it
		// gets an empty string, and Directory.Exists returns false for that.
		return Directory.Exists (GetFolder (contents));
	}

	//----Common----
	public static string GetFolder(Contents contents){
		// Only contents with FormatType.PORORO_MOVIE map to a folder, built from the phone folder
		// and the contents' relative path; every other type gives an empty string.
		if (contents.FileType == FormatType.PORORO_MOVIE) {
			return GetPororoPhoneFolder(contents.GetFilePath());
		}
		return string.Empty;
	}

	//----song----
	public static string SongFolder {
		get {
			return songFolder;
		}
	}

	public static string GetSongFolder(string filePath){
		return songFolder + filePath;
	}

	//----situation----
	public static string SituationFolder {
		get {
			return situationFolder;
		}
	}

	public static string GetCharacterSituationFolder(string filePath){
		return situationFolder + filePath;
	}

	//----Cache----
	public static string CacheFolder {
		get {
			return cacheFolder;
		}
	}

	//----DataFileFolder----
	public static string DataFileFolder {
		get {
			return dataFileFolder;
		}
	}

	public static string DeviceId {
		get {
			return deviceId;
		}
	}

	public static string Version {
		get {
			return version;
		}
	}

	//---End----

	public static void Print () {
	}

	private const string SONG_VERSION = "SongVersion";

	/// <summary>
	/// Stored in PlayerPrefs under SONG_VERSION; the getter returns "0" when the key was never
	/// written, and the setter writes the new string right away.
	/// </summary>
	public static string SongVersion {
		get {
			return UnityEngine.PlayerPrefs.GetString (SONG_VERSION, "0");
		}
		set {
			UnityEngine.PlayerPrefs.SetString (SONG_VERSION, value);
			UnityEngine.PlayerPrefs.GetString (SONG_VERSION);
		}
	}


	private const string DAILY_VERSION = "DailyVersion";
	
	/// <summary>
	/// Same PlayerPrefs pattern as SongVersion under its own key; the Memorial, Place, Play, Quiz
	/// and Phone versions below repeat it.
	/// </summary>
	public static string DailyVersion {
		get {
			return UnityEngine.PlayerPrefs.GetString (DAILY_VERSION, "0");
		}
		set {
			UnityEngine.PlayerPrefs.SetString (DAILY_VERSION, value);
			UnityEngine.PlayerPrefs.GetString (DAILY_VERSION);
		}
	}

	private const string MEMORIAL_VERSION = "MemorialVersion";
	
	public static string MemorialVersion {
		get {
			return UnityEngine.PlayerPrefs.GetString (MEMORIAL_VERSION, "0");
		}
		set {
			UnityEngine.PlayerPrefs.SetString (MEMORIAL_VERSION, value);
			UnityEngine.PlayerPrefs.GetString (MEMORIAL_VERSION);
		}
	}

	private const string PLACE_VERSION = "PlaceVersion";

	public static string PlaceVersion {
		get {
			return UnityEngine.PlayerPrefs.GetString (PLACE_VERSION, "0");
		}
		set {
			UnityEngine.PlayerPrefs.SetString (PLACE_VERSION, value);
			UnityEngine.PlayerPrefs.GetString (PLACE_VERSION);
		}
	}

	private const string PLAY_VERSION = "PlayVersion";
	
	public static string PlayVersion {
		get {
			return UnityEngine.PlayerPrefs.GetString (PLAY_VERSION, "0");
		}
		set {
			UnityEngine.PlayerPrefs.SetString (PLAY_VERSION, value);
			UnityEngine.PlayerPrefs.GetString (PLAY_VERSION);
		}
	}
	
	private const string QUIZ_VERSION = "QuizVersion";

	public static string QuizVersion {
		get {
			return UnityEngine.PlayerPrefs.GetString (QUIZ_VERSION, "0");
		}
		set {
			UnityEngine.PlayerPrefs.SetString (QUIZ_VERSION, value);
			UnityEngine.PlayerPrefs.GetString (QUIZ_VERSION);
		}
	}

	private const string PHONE_VERSION = "PhoneVersion";

	public static string PhoneVersion {
		get {
			return UnityEngine.PlayerPrefs.GetString (PHONE_VERSION, "0");
		}
		set {
			UnityEngine.PlayerPrefs.SetString (PHONE_VERSION, value);
			UnityEngine.PlayerPrefs.GetString (PHONE_VERSION);
		}
	}

	public static string GetApiApp(){
		// Built once: with version "2.1", market "m1" and deviceId "d9" the path is "app/" + appId
		// + "/2.1/m1/d9".
		if (apiApp == string.Empty) {
			apiApp = "app/" + appId + "/" + version + "/" + market + "/" + deviceId;
		}
		
		return apiApp;
	}

	public static string GetApiInit(){
		if (apiInit == string.Empty) {
			// Unlike GetApiApp, version goes last here: "init/" + appId + "/m1/d9/2.1" for the
			// same values.
			apiInit = "init/" + appId + "/" + market + "/" + deviceId + "/" + version;
		}

		return apiInit;
	}

	public static string GetApiCharacter(){
		if (apiCharacter == string.Empty) {
			// Uses os, so calling this before SetInfos caches a path with an empty os segment and
			// an empty version.
			apiCharacter = "characters/" + appId+ "/" + os + "/" + deviceId + "?version=" + version;
		}
		return apiCharacter;
	}
	
	public static string GetApiAccount(){
		if (apiAccount == string.Empty) {
			apiAccount = "account/" + appId + "/" + deviceId;
		}
		return apiAccount;
	}


	public static string GetApiCall(string characterName, string callId, bool isFreeCall){
		// Stamps the request with the local current time as a 17-digit year-to-millisecond string.
		return GetApiCall(characterName, callId, System.DateTime.Now, isFreeCall);
	}

	private static string GetApiCall(string characterName, string callId, System.DateTime curTime, bool isFreeCall){
		return GetApiCall(characterName, callId, curTime.ToString("yyyyMMddHHmmssfff"), isFreeCall);
	}

	/// <summary>
	/// The free-call marker is glued onto the time value, so a free call yields
	/// "...?time=&lt;stamp&gt;&amp;evt=callfree&amp;callid=&lt;id&gt;" and a normal call
	/// "...?time=&lt;stamp&gt;&amp;callid=&lt;id&gt;".
	/// </summary>
	public static string GetApiCall(string characterName, string callId, string curTime, bool isFreeCall){
		string query = isFreeCall ? "&evt=callfree" : string.Empty;
		return string.Format("call/{0}/{1}/{2}/{3}?time={4}&callid={5}", appId, market, characterName, deviceId, curTime + query, callId);
	}
	
	//보상 API
	public static string GetApiReward(RewardType reward){
		// One reward type adds "kakaolink=Y&" before the version, while all others start the query
		// with just "?"; the reward segment is the enum member name from ToString.
		string query = reward == RewardType.Kakaotalk ? "?kakaolink=Y&" : "?";
		query = query + "version=" + version;

		return "point/reward/" + reward.ToString () + "/"  + appId + "/" + market + "/" + deviceId + query;
	}

	//공지사항 API
	public static string GetApiNotice(string noticeType){
		// Starts with "/" and uses query parameters, unlike the slash-separated notice path built
		// by the paging overload.
		return "/notice/m.htm?app=" + appId + "&store=" + market + "&did=" + deviceId + "&type=" + noticeType;
	}

	//공지사항 API #02
	public static string GetApiNotice(string noticeType, string currentPage, string maxSize){
		// Logs the same path it returns; the "Y" segment is fixed.
		UnityEngine.Debug.Log ("notice/" + appId + "/" + market + "/" + noticeType + "/Y/" + deviceId + "/" + currentPage + "/" + maxSize);
		
		return "notice/" + appId + "/" + market + "/" + noticeType + "/Y/" + deviceId + "/" + currentPage + "/" + maxSize;

	}

	public static string GetApiNoticeOld(string noticeType){
		return "/notice/m.htm?app=pororo&store=" + market + "&did=" + deviceId + "&type=" + noticeType;
	}

	public static string GetApiCoupon(string couponId){
		return "coupon/register/" + couponId + "/" + appId + "/" + deviceId;
	}

	public static string GetApiCouponRegister(string couponId, string inName, string inPhone){
		// Name and phone go through Uri.EscapeDataString so spaces or symbols stay inside their
		// query values; couponId goes into the path unescaped.
		return "coupon/register/" + couponId + "/" + appId + "/" + deviceId +"?name=" + System.Uri.EscapeDataString(inName) + "&tel=" + System.Uri.EscapeDataString(inPhone);
	}

	//패키지 구매 API
	public static string GetApiBuyPackage(Contents contents){
		// Movie-type contents send a fixed type name as the last segment; any other type sends an
		// empty one, so the path ends with a slash after deviceId.
		return GetApiBuyPackage(contents.Id, contents.FileType == FormatType.PORORO_MOVIE ? "POROROPHONE" : string.Empty);
	}

	public static string GetApiBuyPackage (Package package) {
		// A Package supplies its own Id and Type directly.
		return GetApiBuyPackage (package.Id, package.Type);
	}
	
	private static string GetApiBuyPackage(string id, string fileType){
		return string.Format ("buy/package/{0}/{1}/{2}/{3}/{4}", id, appId, market, deviceId, fileType);
	}
	
	//컨텐츠 팩(유료 콘텐츠) API
	public static string GetApiContentsPack(){
		if (apiContentsPack == string.Empty) {
			apiContentsPack = "content_pack/" + appId + "/" + os + "/" + deviceId + "?version=" + version;
		}
		return apiContentsPack;
	}
	
	//인앱상품 리스트 API
	public static string GetApiInAppProduct(){
		if (apiInAppProduct == string.Empty) {
			apiInAppProduct = "in-app-product/" + appId + "/" + market + "/" + deviceId;
		}
		return apiInAppProduct;
	}
	
	//인앱구매 API
	public static string GetApiPurchase(){
		if (apiPurchase == string.Empty) {
			apiPurchase = "purchase/" + appId + "/" + deviceId;
		}
		return apiPurchase;
	}
	
	//추천어플 API
	public static string GetApiRecommendApp(int category){
		if (apiRecommendApp == string.Empty) {
			// Only the prefix is cached; the category is appended on every call, so category 3
			// gives the prefix followed by "3".
			apiRecommendApp = "recommend/app/" + appId + "/" + market + "/";
		}
		return apiRecommendApp + category.ToString ();
	}
	
	//보상 API
	public static string GetApiPointReward(){
		if (apiPointReward == string.Empty) {
			apiPointReward = "point/reward/recommend/app/" + appId + "/" + deviceId;
		}
		return apiPointReward;
	}
	
	//보상 API
	public static string GetApiPointReward(string rewardType, string rewardAppId){
		// The matching rewardType string adds kakaolink=Y& as in GetApiReward. The query sticks to
		// the last segment: rewardAppId "0" gives ".../<deviceId>?version=<v>", while "42" adds a
		// segment, ".../<deviceId>/42?version=<v>".
		string query = "?";
		if (rewardType == "KAKAOTALK") {
			query += "kakaolink=Y&";
		}

		query = query + "version=" + version;

		if (rewardAppId == "0") {
			return string.Format ("point/reward/{0}/{1}/{2}/{3}"
			                      , rewardType, appId, market, deviceId + query);
		} else {
			return string.Format ("point/reward/{0}/{1}/{2}/{3}/{4}"
			                      , rewardType, appId, market, deviceId, rewardAppId + query);
		}
	}
	
	public static string GetApiBanner(){
		if (apiBanner == string.Empty) {
			apiBanner = "banner/" + appId + "/" + market + "/" + deviceId;
		}
		
		return apiBanner;
	}
	
	//푸시 API
	public static string GetApiRegPush(string regId){
		string fcmPushType = "G";
		// The cached path is rebuilt when none exists yet or it does not end with "/" + regId, so
		// a changed registration id replaces it; "G" is a fixed push type segment.
		if (apiRegPush == string.Empty || !apiRegPush.EndsWith("/" + regId)) {
			apiRegPush = "app/" + appId + "/" + market + "/" + deviceId + "/" + fcmPushType + "/" + regId;
		}
		
		return apiRegPush;
	}

	//푸시 API
	public static string GetApiDeletePush(){
		if (apiDeletePush == string.Empty) {
			// Same prefix as the push registration path, without the type and regId segments.
			apiDeletePush = "app/" + appId + "/" + market + "/" + deviceId;
		}
		return apiDeletePush;
	}

	public static string GetApiExtraData(string dataType){
		// Carries no deviceId, and dataType goes into the query without escaping.
		return "app/" + appId + "/" + market + "/config?type=" + dataType;
	}

	public static string GetApiPurchaseLog (bool isLogin, string purchaseMsg, string inAppId) {
		// Unlike the other helpers this returns an absolute address to a fixed stats host, logging
		// it first; isLogin picks the "login" or "logout" segment.
		UnityEngine.Debug.Log (string.Format("http://203.0.113.10:7010/calnovex/stat/pororo/{0}/{1}/{2}/{3}"
		                                     , deviceId , (isLogin ? "login" : "logout"), purchaseMsg, inAppId));
		return string.Format("http://203.0.113.10:7010/calnovex/stat/pororo/{0}/{1}/{2}/{3}"
		                     , deviceId , (isLogin ? "login" : "logout"), purchaseMsg, inAppId);
	}

	public static string GetApiRestore(){
		return "account/restore/" + appId + "/" + market + "/" + deviceId;
	}
	
	public static string GetAssetBundlePath(){
		// The bundle file sits directly in the cache folder, so before SetInfos the result is just
		// the file name.
		return CacheFolder + "assetbundle.unity3d";
	}
	
	public static string GetApiLocaleInfo(){
		// Not cached: dev mode is read on every call and selects segment "D", otherwise "C".
		string s_ev = Config.Instance.IsDevMode ? "D" : "C";
		return "api/domain/" + appId + "/" + s_ev + "/" + ExternalInterface.Instance.GetGlobalId();
	}
	
	//mail
	public static string GetApiMail (string reqBody) {
		// reqBody follows deviceId with no separator, so it must carry its own leading "/" or "?".
		return string.Format ("coupon/{0}/{1}{2}", market, deviceId, reqBody);
	}

	public static string GetApiCallList(){
		if (apiCallList == string.Empty) {
			apiCallList = string.Format ("call/{0}/{1}/{2}/freeCallList", appId, market, deviceId);
		}
		
		return apiCallList;
	}
	
	public static string GetApiCancelSubs(){
		if (apiCancelSubs == string.Empty) {
			// Absolute address whose host depends on dev mode at the first call only; later
			// IsDevMode changes do not alter the cached value.
			if (Config.Instance.IsDevMode) {
				apiCancelSubs = "http://dev.service.example:3000/api/cancelsubs/" + appId + "/" + market + "/" + deviceId;
			} else {
				apiCancelSubs = "http://api.service.example:7010/api/cancelsubs/" + appId + "/" + market + "/" + deviceId;
			}
		}
		
		return apiCancelSubs;
	}
}
