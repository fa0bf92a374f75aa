/*
 * Runs the intro sequence that leads into the Main scene. It passes device info and the locale to
 * the native layer and fetches app info, falling back to a cached copy when offline. It may stop
 * on an update popup, downloads the init package when needed, loads local data and then loads
 * Main. Start launches the StartInit chain, a restore coroutine and a back-key watcher.
 * GoMainScene waits on the flags they share (restoreEnd, soundEnd, networkCheck), and any network
 * warning popup clears networkCheck, which ends the chain before the scene load.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

public class IntroManager : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs key holding the fileVersion of the last fully downloaded init package;
	/// GetVersion reads it and SetVersion writes it.
	/// </summary>
	const string APP_VERSION = "PororoVersion";

	const string APP_INSTALL = "PororoInstall";

	public AudioClip introClip;

	public AudioClip calnovexClip;

	public UISprite callingMessage;

	public UISlider progressBar;

	public GameObject IntroLoading;

	public UILabel status;

	public UIRoot uiRoot;

	public TextAsset cert;

	public NetworkWarningPopup networkPopup;

	public UpdateInfoPopup updatePopup;

	public PopupManager popupManager;

	/// <summary>
	/// Set to CheckStart in Start; CheckUpdate changes it only when the installed version is older
	/// than the server's lastVer, and StartInit reacts only to ForceUpdate and OrUpdate.
	/// </summary>
	private UpdateType updateType;

	string updateMessage;

	enum ApiLoadStatus {
		Wait,
		Success,
		Fail
	}

	/// <summary>
	/// Set through SetContinue; after opening an optional update popup, StartInit waits here until
	/// it becomes true.
	/// </summary>
	bool isContinue = false;

	private static bool isDownloadComplete = false;

	/// <summary>
	/// Cleared by OpenNetworkWarningPopup; once false, GoMainScene returns without loading Main.
	/// </summary>
	bool networkCheck = true;

	bool soundEnd = false;

	/// <summary>
	/// Set by Restore right after the native call, or by PurchaseRestore for an empty receipt, or
	/// at the end of PurchaseRestoreDelay; GoMainScene waits on it first.
	/// </summary>
	bool restoreEnd = false;


	// Use this for initialization
	void Start () {
		// InitApp has to run first because it starts the locale request that StartInit waits on.
		InitApp();
		StartCoroutine(CheckBackButton());
		// Assigned before LoginSuccess so the value is in place even when CheckUpdate leaves it
		// untouched.
		updateType = UpdateType.CheckStart;
		LoginSuccess ();
		StartCoroutine (Restore ());
	}

	IEnumerator Restore() {
		ExternalInterface.Instance.Restore ();
		restoreEnd = true;
		yield return null;
	}

	public void LoginSuccess () {
		StartCoroutine (StartInit ());
	}

	IEnumerator StartInit() {
		// Raised by WebAsync.GetLocaleInfo, which InitApp started.
		while (!WebAsync.islocaleLoaded) {
			yield return null;
		}
		string result = ExternalInterface.Instance.LocaleInfo (AppData.Instance.LocaleInfo);
		Util.Log ("locale Info Unity to Native = " + result);
		yield return StartCoroutine(CheckUpdate());

		// A forced update opens the popup and ends the chain, so the intro never advances. An
		// optional update waits until SetContinue(true) is called.
		if (updateType == UpdateType.ForceUpdate) {
			updatePopup.Open(this, updateType, updateMessage);
			yield break;
		} else if (updateType == UpdateType.OrUpdate) {
			updatePopup.Open(this, updateType, updateMessage);

			while (!isContinue) {
				yield return null;
			}
		}


		yield return new WaitForSeconds(2f);
		// Install runs before LoadData and the scene change; in offline mode it returns at once.
		Loading (true);
		yield return StartCoroutine(Install ());

		LoadData();

		yield return StartCoroutine (SoundPlay ());
		yield return StartCoroutine(GoMainScene());
		Loading (false);
	}

	IEnumerator LoginProcess() {
		ExternalInterface.Instance.LoginProcess();
		yield return null;
	}

	public void SetContinue (bool isContinue) {
		this.isContinue = isContinue;
	}

	/// <summary>
	/// Yields one frame, then sets soundEnd, which GoMainScene requires before it finishes.
	/// </summary>
	IEnumerator SoundPlay () {
		yield return null;
		soundEnd = true;
	}

	/// <summary>
	/// Dev mode depends only on whether a dev.txt marker file exists: in the temporary cache folder
	/// on a device, or at a fixed local path in the editor.
	/// </summary>
	void InitApp() {
		ExternalInterface eif = ExternalInterface.Instance;
		CalnovexConfig.SetInfos (eif.GetDeviceId(), eif.GetMarket(), eif.GetVersion());

		if (!Application.isEditor) {
			Config.Instance.IsDevMode = Util.ExistFile (Application.temporaryCachePath + "/dev.txt");
		} else {
			Config.Instance.IsDevMode = Util.ExistFile("/Users/devuser/project/pororo_data/dev.txt");
		}
		Debug.Log ("UNITY DEV MODE : " + Application.temporaryCachePath + "dev.txt");
		Debug.Log ("is Editor Unity dev mode : " + CalnovexConfig.CacheFolder + "/dev.txt");
		StartCoroutine(WebAsync.GetLocaleInfo());
	}

	/// <summary>
	/// Sends the app-info request and polls each frame until the callback sets apiStatus. A server
	/// error or empty reply switches on offline mode and reads the cached "appinfo" instead, while
	/// a good reply is cached for the next launch.
	/// </summary>
	IEnumerator CheckUpdate() {
		string version = ExternalInterface.Instance.GetVersion();

		ApiLoadStatus apiStatus = ApiLoadStatus.Wait;

		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiApp(), false, delegate(string value) {

			if (value == "error" || value == string.Empty) {
				AppData.IsOfflineMode = true;
				value = InstanceDB.Instance.ReadFIle("appinfo");
			} else {
				InstanceDB.Instance.SaveFile("appinfo", value);
			}

			// An empty string here means the server failed and no cached copy could be read, so
			// the warning popup opens and networkCheck is cleared.
			if (value == string.Empty) {
				OpenNetworkWarningPopup();
				apiStatus = ApiLoadStatus.Fail;
			} else {
				JSONObject json = new JSONObject (value);
				// Compared part by part as numbers, so "1.10.0" is above "1.9.0".
				if (new Version (version).CompareTo (new Version (Util.ToStringJSon (json, "lastVer"))) < 0) {
					// "Y" gives ForceUpdate and "O" gives OrUpdate; any other value gives None, so
					// no popup opens even though a newer version exists.
					string force = Util.ToStringJSon(json, "force");
					if (force == "Y") {
						updateType = UpdateType.ForceUpdate;
					} else if (force == "O") {
						updateType = UpdateType.OrUpdate;
					} else {
						updateType = UpdateType.None;
					}
					
					updateMessage = Util.ToStringJSon (json, "description");
				}

				// LoadApp gets the same text whether it came from the server or the cache.
				InstanceDB.Instance.LoadApp(value, networkPopup);
				apiStatus = ApiLoadStatus.Success;
			}
		});

		// Only the callback changes apiStatus, so this loop ends once the callback reports Success
		// or Fail.
		while (apiStatus == ApiLoadStatus.Wait) {
			yield return null;
		}
	}

	void OpenNetworkWarningPopup() {
		networkCheck = false;
		networkPopup.Open(GetComponent<PopupManager>());
	}

	
	/// <summary>
	/// Skipped in offline mode. It reads id, file URL, size and fileVersion from initContent, then
	/// decides whether to download. The download is skipped when the local folder already exists
	/// with at least three subfolders and the stored version equals fileVersion, e.g. stored
	/// "1.0.0" (the default) and fileVersion "1.0.0".
	/// </summary>
	IEnumerator Install() {

		if (AppData.IsOfflineMode) {
			yield break;
		}

		ApiLoadStatus apiStatus = ApiLoadStatus.Wait;
		string id = string.Empty;
		string webPath = string.Empty;
		long size = 0;
		string fileVersion = string.Empty;

		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiInit(), false, delegate(string value) {
			Debug.Log ("GETAPIINIT : " + value);
			// Any unusable reply opens the network popup, which also stops GoMainScene later.
			if (value == null || value == string.Empty || value == "error") {
				OpenNetworkWarningPopup ();
				apiStatus = ApiLoadStatus.Fail;
				return;
			}
			JSONObject json = new JSONObject (value);
			JSONObject initContent = json.GetField ("initContent");
			id = Util.ToStringJSon (initContent, "id");
			webPath = Util.ToStringJSon (initContent, "file");
			size = Util.ToLongJSon (initContent, "size");
			fileVersion = Util.ToStringJSon (initContent, "fileVersion");
			apiStatus = ApiLoadStatus.Success;
		});

		while (apiStatus == ApiLoadStatus.Wait) {
			yield return null;
		}

		if (apiStatus == ApiLoadStatus.Fail) {
			yield break;
		}


		DownloadInfo initFile = new DownloadInfo(id, string.Empty, webPath, size, FileType.Init);
		Debug.Log (initFile.ToString ());
		initFile.Progress = progressBar;
		initFile.ImortalProgress = true; 
		initFile.StatusInfo = status;
		DirectoryInfo dir = new DirectoryInfo(initFile.LocalPath);
		// A leftover file at the download path is removed before the new download is queued.
		if (File.Exists(initFile.DownPath)) {
			File.Delete (initFile.DownPath);
			yield return new WaitForSeconds(0.5f);
		}

		if (!dir.Exists) {
			dir.Create ();
			// Newly created folders are passed to NoUseIcloud with the name "init".
			NoUseIcloud (dir, "init");
		} else {
			if (dir.GetDirectories().Length >= 3 && Directory.Exists(initFile.LocalPath) && fileVersion == GetVersion()) {
				yield break;
			}
		}

		Util.SetActive(progressBar, true);
		Util.SetActive(status, true);
		Util.SetActive(callingMessage, true);
		IntroLoading.GetComponent<LoadingManager>().InitDownload();
		DownloadManager.Instance.AddDownloadInfo (initFile);
		
		// The download manager moves the status forward, and this loop waits once per frame for
		// either end state.
		while (initFile.DownloadStatus != DownloadStatus.Complete
		       && initFile.DownloadStatus != DownloadStatus.Fail) {
			yield return null;
		}

		if (initFile.DownloadStatus == DownloadStatus.Fail) {
			// The stored version is left unchanged on failure, so the version check does not skip
			// the download next time.
			OpenNetworkWarningPopup();
			yield break;
		}

		// Only reached after Complete. Storing fileVersion lets a later launch skip the download
		// while the folder keeps at least three subfolders.
		SetVersion (fileVersion);
		if (File.Exists (initFile.LocalPath + "pororo_init.zip")) {
				File.Delete (initFile.LocalPath + "pororo_init.zip");
		}
		// callingMessage is hidden only on this success path.
		Util.SetActive (callingMessage, false);
	}

	
	/// <summary>
	/// Passes the folder path, minus the persistentDataPath prefix and with fileName appended, to
	/// the native layer. On false it deletes the folder if it exists and calls itself again with
	/// the same arguments, so it returns only when the native side reports true.
	/// </summary>
	bool NoUseIcloud(DirectoryInfo dir, string fileName) {
		string dirString = dir.FullName.Replace(Application.persistentDataPath, string.Empty);
		if (ExternalInterface.Instance.NoUseIcloud (dirString + fileName)) {
			return true;
		} else {
			if (dir.Exists) {
				dir.Delete ();
			}
			return NoUseIcloud (dir, fileName);
		}
	}

	void SetInstallNumber (int number) {
		PlayerPrefs.SetInt (APP_INSTALL, number);
		PlayerPrefs.GetInt(APP_INSTALL);
	}

	string GetVersion() {
		// Returns "1.0.0" when no version has been stored yet.
		return PlayerPrefs.GetString (APP_VERSION, "1.0.0");
	}

	void SetVersion(string version) {
		PlayerPrefs.SetString (APP_VERSION, version);
		PlayerPrefs.GetString (APP_VERSION);
	}

	void LoadData() {
		LoadCallHistory();
		LoadDownloadContents();
	}

	void LoadCallHistory() {
		InstanceDB.Instance.LoadCallHistory();
	}

	void LoadDownloadContents() {
		InstanceDB.Instance.LoadAppData(networkPopup);
	}

	/// <summary>
	/// Waits in order for restoreEnd, the end of data loading and the end of all downloads, then
	/// pauses one second. After that it deletes every .zip under RootFolder, including subfolders,
	/// and starts the Main load. A cleared networkCheck ends it before any of this.
	/// </summary>
	IEnumerator GoMainScene() {
		Util.Log ("Go main scene1");

		while (!restoreEnd) {
			yield return null;
		}

		Util.Log ("Go main scene2");

		if (networkCheck == false) {
			yield break;
		}

		while (!InstanceDB.Instance.DataLoadEnded) {
			yield return null;
		}

		while (DownloadManager.Instance.IsDownloading()) {
			yield return new WaitForSeconds(0.1f);
		}

		yield return new WaitForSeconds(1f);

		Util.Log ("Go main scene3");
		//폴더 내의 다운로드 zip 파일 삭제
		DirectoryInfo dirCache = new DirectoryInfo(CalnovexConfig.RootFolder);
		if (dirCache.Exists) {
			foreach (FileInfo fileInfo in dirCache.GetFiles("*.zip", SearchOption.AllDirectories)) {
				Debug.Log ("File Delete : " + fileInfo.FullName);
				fileInfo.Delete();
			}
		}
		
		Util.Log ("Go main scene4");
		SetResolution ();
		AsyncOperation async = Application.LoadLevelAsync("Main");
		// Popups are cleared after the load starts; the loop then needs both the finished load and
		// soundEnd.
		popupManager.ClearPopup ();
		
		while (!async.isDone || !soundEnd) {
			yield return null;
		}
		yield return async;
	}
	
	/// <summary>
	/// Compares rounded ratios: 768x1024 gives 75, the same as 3:4, so manualHeight becomes 1280;
	/// 720x1280 gives 56, the same as 9:16, so it becomes 1400. Any other ratio leaves manualHeight
	/// as it was.
	/// </summary>
	void SetResolution() {
		Util.Log ("Current screen : " + GetResolution(Screen.width, Screen.height) 
		          + " ,3:4screen : " + GetResolution(3, 4) 
		          + " ,9:16screen : " + GetResolution(9, 16));
				
		if (GetResolution (Screen.width, Screen.height) == GetResolution (3, 4)) {
			uiRoot.manualHeight = 1280;
		} else if (GetResolution (Screen.width, Screen.height) == GetResolution (9, 16)) {
			uiRoot.manualHeight = 1400;
		}
	}
	
	/// <summary>
	/// Width divided by height, times 100 and rounded, e.g. 9 by 16 gives 0.5625, then 56.25, then
	/// 56.
	/// </summary>
	float GetResolution(int width, int height) {
		float screenRatio = (float)(width) / (float)(height);
		return Mathf.Round (screenRatio * 100);
	}

	/// <summary>
	/// Checks Escape every frame for the component's lifetime. With no popup open the native layer
	/// handles it; otherwise one popup closes. The 0.1 s pause keeps one press from acting twice.
	/// </summary>
	IEnumerator CheckBackButton() {
		while (true) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (popupManager.OpenedPopupCount == 0) {
					ExternalInterface.Instance.EscapeKeyDown ();
				} else {
					popupManager.ClosePopup ();
				}
				yield return new WaitForSeconds(0.1f);
			}
			yield return null;
		}
	}

	IEnumerator PororoTVLogin() {
		ExternalInterface ext = ExternalInterface.Instance;
		// Loops for as long as ext.IsLogin() reports true.
		while (ext.IsLogin()) {
			yield return null;
		}
	}

	void Loading(bool isActive) {
		NGUITools.SetActive (IntroLoading, isActive);
	}

	/// <summary>
	/// An empty receipt ends the restore at once; otherwise the certificate is handed to Util
	/// before the receipts are posted.
	/// </summary>
	public void PurchaseRestore(string receipt) {

		if (receipt == string.Empty) {
			restoreEnd = true;
			return;
		}

		Util.cert = cert;

		StartCoroutine (PurchaseRestoreDelay (receipt));
	}

	/// <summary>
	/// Waits for data loading to end, then posts each element of the "restore" array one at a time.
	/// Each post waits, checking every 0.5 s, for its callback before the next one starts. The
	/// callback sets the flag whatever the reply, so a failed post does not stop the loop.
	/// </summary>
	IEnumerator PurchaseRestoreDelay(string receipt) {

		while (!InstanceDB.Instance.DataLoadEnded) {
			yield return null;
		}

		JSONObject json = new JSONObject (receipt);
		foreach (JSONObject sub in json.GetField("restore").list) {
			bool response = false;
			HttpInstance.Instance.GetPostHttpContent(CalnovexConfig.GetApiRestore(), sub.ToString(), true, false, delegate(string value) {
				response = true;
			});

			while (!response) {
				yield return new WaitForSeconds(0.5f);
			}
		}

		restoreEnd = true;
	}

	/// <summary>
	/// Static, so it needs no instance; it only sets isDownloadComplete and does not use path.
	/// </summary>
	public static void DownloadComplete(String path) {
		Debug.Log ("IntroManager down complete");
		isDownloadComplete = true;
	}

	
	
} // IntroManager
