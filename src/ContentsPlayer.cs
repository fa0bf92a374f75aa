/*
 * Plays a downloaded character call. Awake loads the animation, background and background-map
 * tables and destroys leftover models. PlayPororoPhoneAnimation either hands a "SONG" call to the
 * external player with lyrics once VodIndicator signals readiness, or picks a background, queues
 * the call's asset bundle and starts LoadAsset. LoadAsset loads each queued bundle in turn, waits
 * out remaining audio, then calls PickUp and PlayAsset. PlayAsset plays the "Take 001" clip with
 * its sound, runs camera zooms from the animation table and hangs up after the clip time; HangUp
 * stops coroutines before destroying the model and clip.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System;

/**
 * 서버에서 다운받을 애니를 export 할 경우 애니 클립의 이름이 모두 "take 001"이여야 한다. 
 * 모델 내에 애니 리스트가 없어도 애니 이벤트를 전송해서 애니 클립을 검색하고 있음.
 */
public class ContentsPlayer : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key holding a string of the most recent talk numbers, kept to at most three
	/// characters by SetTalkNumber.
	/// </summary>
	private const string PRE_CALL_NUMBER = "PreCallNumber";
	private const int DUP_MAX_CALL_COUNT = 3;
	/// <summary>
	/// Zoom deltas are the full offset divided by this, so a zoom covers its distance in about 30
	/// frames.
	/// </summary>
	private const float ZOOM_IN_OUT_FRAME = 30.0f;

	private GameObject models;
	private LyricsViewer lyricsViewer;

    public GameObject popupParent;
    public GameObject videoPopup;

	private AppManager appManager;
	private float startTime;
	private float audioLength;

	private CTPororoPhone pororoPhone;
	private int aniSeq;
	private AudioClip pororoAudioClip;

	/// <summary>
	/// Assets queued for the current call, keyed by consecutive numbers from zero so LoadAsset can
	/// index by position; ClearAniDic resets keys and sequence together.
	/// </summary>
	private Dictionary<int, AniItemInfo> aniInfoDic = new Dictionary<int, AniItemInfo>();
	/// <summary>
	/// Camera and zoom settings per call id; repeated ids in the table add zoom rows to the first
	/// entry.
	/// </summary>
	private Dictionary<string, ContentsAniInfo> contentsAniDic = new Dictionary<string, ContentsAniInfo>();
	/// <summary>
	/// Background id, then file name, to settings; an id may have several files and one is picked
	/// at random per call.
	/// </summary>
	private Dictionary<string, Dictionary<string, AnimationBGInfo>> animationBGDic = new Dictionary<string, Dictionary<string, AnimationBGInfo>>();
	private AnimationBGInfo bgInfo;

	Vector3 DEFAULT_CAMERA_POSITION = new Vector3(0.0f, 6.5f, -10);
	Vector3 DEFAULT_CAMERA_ROTATION = new Vector3(6, 0, 0);
	Vector3 INIT_VALUE = new Vector3(0, 0, 0);

	private List<AniItem> aniList = new List<AniItem>();

	/// <summary>
	/// Lines starting with "#" are skipped. The map table must load after the background table,
	/// because map rows attach only to backgrounds already registered.
	/// </summary>
	void Awake() {
		foreach (string line in Util.GetTableInfos("AnimationInfo")) {
			if (line.StartsWith("#")) {
				continue;
			}

			AddContentsAniDic(line);
		}

		foreach (string line in Util.GetTableInfos("AnimationBGInfo")) {
			if (line.StartsWith("#")) {
				continue;
			}

			AddAniBGDic(new AnimationBGInfo(line));
		}

		foreach (string line in Util.GetTableInfos("AnimationBGInfoMap")) {
			if (line.StartsWith("#")) {
				continue;
			}

			AddAniBGInfoMap(new AnimationBGMapInfo(line));
		}
		
		models = GameObject.Find("Models");
		// Counts Animation components anywhere under Models and destroys that many direct
		// children, clearing models left in the scene.
		int length = models.GetComponentsInChildren<Animation>().Length;
        if (length != 0)
        {
            for (int i = 0; i < length; i++)
            {
                GameObject go = models.transform.GetChild(i).gameObject;
                Util.DestroyGameObjects(go);
            }
        }
		lyricsViewer = GetComponent<LyricsViewer>();
	}

	void AddContentsAniDic(string s) {
		string id = s.Split(',')[0];

		if (contentsAniDic.ContainsKey(id)) {
			ContentsAniInfo c = contentsAniDic[id];
			c.AddZoomInfo(s);
		} else {
			ContentsAniInfo c = new ContentsAniInfo(s);
			contentsAniDic.Add(c.Id, c);
		}
	}

	ContentsAniInfo GetContentsInfo(string id) {
		if (contentsAniDic.ContainsKey(id)) {
			return contentsAniDic[id];
		}
		return null;
	}

	/// <summary>
	/// A second row with the same id and file name makes Dictionary.Add throw.
	/// </summary>
	void AddAniBGDic(AnimationBGInfo bgInfo) {
		Dictionary<string, AnimationBGInfo> dic = new Dictionary<string, AnimationBGInfo>();
		if (animationBGDic.ContainsKey(bgInfo.Id)) {
			dic = animationBGDic[bgInfo.Id];
		} else {
			animationBGDic.Add(bgInfo.Id, dic);
		}
		
		dic.Add(bgInfo.FileName, bgInfo);
	}

	/// <summary>
	/// Picks one of the id's files uniformly; the int Random.Range excludes its upper bound, so
	/// with two files each has a 1-in-2 chance.
	/// </summary>
	AnimationBGInfo GetAnimationBGInfo(string id) {
		if (!animationBGDic.ContainsKey(id)) {
			return null;
		}

		Dictionary<string, AnimationBGInfo> dic = animationBGDic[id];

		List<string> fileNames = new List<string>(dic.Keys);
		
		return dic[fileNames[UnityEngine.Random.Range(0, fileNames.Count)]];
	}

	AnimationBGInfo GetAnimationBGInfo(string id, string fileName) {
		if (!animationBGDic.ContainsKey(id)) {
			return null;
		}

		Dictionary<string, AnimationBGInfo> dic = animationBGDic[id];

		if (!dic.ContainsKey(fileName)) {
			return null;
		}

		return dic[fileName];
	}

	/// <summary>
	/// Map rows whose background id and file name are not registered are dropped.
	/// </summary>
	void AddAniBGInfoMap(AnimationBGMapInfo bgMapInfo) {
		AnimationBGInfo bgInfo = GetAnimationBGInfo(bgMapInfo.BackgroundId, bgMapInfo.FileName);
		if (bgInfo == null) {
			return;
		}

		bgInfo.AddBGMapInfo(bgMapInfo);
	}

	public void SetAppManager(AppManager appManager) {
		this.appManager = appManager;
	}

	/// <summary>
	/// Lets LoadAsset hold PickUp until the audio has run: with length 5 s and loading done after 3
	/// s, it waits 2 s more.
	/// </summary>
	public void SetAudioLength(float f) {
		audioLength = f;
		startTime = Time.time;
	}

	public void PlayPororoPhoneAnimation(CTPororoPhone pororoPhone) {
		this.pororoPhone = pororoPhone;

		Debug.Log(pororoPhone.GroupId);
		if (pororoPhone.GroupId == "SONG") {
			appManager.AngelPlayerLoading(true);
			StartCoroutine(AngelPlayerStart());
		} else {
			SetBackground();
			ClearAniDic();
			AddPororoPhone(pororoPhone);
			Play();
		}
	}

	/// <summary>
	/// Waits for loading to end, shows the blind, then waits for the animation start flag and
	/// resets it before starting the player with the first *.mp* file and the lyrics from the call
	/// folder.
	/// </summary>
	private IEnumerator AngelPlayerStart() {
		while(!VodIndicator.isLoadingEnd) {
			yield return null;
		}
		
		// 각 노래에 해당되는 블라인드를 on
		appManager.VodBlindOnOff(true);
		
		while(!VodIndicator.isAniStart) {
			yield return null;
		}
		// 캐릭터 다 만들어지면 앤젤 플레이어 실행
		// 앤젤 플레이어 실행을 빠르게 하기 위해 VodIndicator.isAniStart를 여기서 false로 설정
		VodIndicator.isAniStart = false;
		ExternalInterface.Instance.AngelPlayerStart(this.GetAssetFileMpu());
		lyricsViewer.SetLyrics(new DirectoryInfo(CalnovexConfig.GetPororoPhoneFolder(pororoPhone.SubType + "/" + pororoPhone.Id)));
		lyricsViewer.StartLyricsPlay();
		Debug.Log("StartAngelPlayer by ContentsPlayer");
	}

	private void ClearAniDic() {
		aniSeq = 0;
		aniInfoDic.Clear();
	}

	/// <summary>
	/// Drops the oldest digit once three are stored, then appends: "123" with 4 becomes "234", ""
	/// with 5 becomes "5".
	/// </summary>
	void SetTalkNumber(int talkNumber) {
		string preCall = PlayerPrefs.GetString(PRE_CALL_NUMBER, string.Empty);
		if (preCall.Length >= 3) {
			preCall = preCall.Substring(1);
		}
		preCall += talkNumber.ToString();
		PlayerPrefs.SetString(PRE_CALL_NUMBER, preCall);

		string temp = PlayerPrefs.GetString(PRE_CALL_NUMBER);
	}

	/// <summary>
	/// Redraws a random index below the folder's file count while its digits appear anywhere in the
	/// stored string; matching is by substring, so with "12" stored, 1, 2 and 12 are all rejected.
	/// </summary>
	int GetTalkNumber(DirectoryInfo dir) {
		int callNumber = UnityEngine.Random.Range(0, dir.GetFiles().Length);	// 평소 대화문 개수
		
		string preCall = PlayerPrefs.GetString(PRE_CALL_NUMBER, string.Empty);
		
		if (preCall == string.Empty) {
			return callNumber;
		}
		
		while (true) {
			if (preCall.IndexOf(callNumber.ToString()) >= 0) {	// 중복된 대화가 있으면
				callNumber = UnityEngine.Random.Range(0, dir.GetFiles().Length);
			} else {
				break;
			}
		}
		return callNumber;
	}

	private void AddAniInfoDic(AniItemInfo aniItem) {
		aniInfoDic.Add(aniSeq, aniItem);
		aniSeq++;
	}

	private void AddTalkList(int talkNumber, DirectoryInfo dir) {
		// 인사말 등장
		AddAniInfoDic(new AniItemInfo(GetAssetFile(dir, talkNumber), AssetType.Talk));
	}

	private void AddPororoPhone(CTPororoPhone pororoPhone) {
		DirectoryInfo pororoFolder = new DirectoryInfo(CalnovexConfig.GetPororoPhoneFolder(pororoPhone.SubType + "/" + pororoPhone.Id));
		Util.Log(CalnovexConfig.GetPororoPhoneFolder(pororoPhone.SubType + "/" + pororoPhone.Id));

		if (!pororoFolder.Exists) {
			// A missing call folder aborts playback with an exception before anything is queued.
			throw new Exception(pororoPhone.Id + " : pororoPhone not found!!");
		}

		AddAniInfoDic(new AniItemInfo(GetAssetFile(pororoFolder), AssetType.PororoPhone));
	}

	private string GetAssetFile(DirectoryInfo dir) {
		// One of the folder's *.u* files is picked at random.
		int pick = UnityEngine.Random.Range(0, dir.GetFiles("*.u*").Length);
		return GetAssetFile(dir, pick);
	}

	private string GetAssetFile(DirectoryInfo dir, int idx) {
		Util.Log(dir + ":" + idx);
		FileInfo fi = dir.GetFiles("*.u*")[idx];
		return fi.FullName;
	}
	
	string GetAssetFileMpu() {
		DirectoryInfo pororoFolder = new DirectoryInfo(CalnovexConfig.GetPororoPhoneFolder(pororoPhone.SubType + "/" + pororoPhone.Id));
		Util.Log(CalnovexConfig.GetPororoPhoneFolder(pororoPhone.SubType + "/" + pororoPhone.Id));

		if (!pororoFolder.Exists) {
			throw new Exception(pororoPhone.Id + " : pororoPhone not found!!");
		}

		Util.Log(pororoFolder.ToString());
		FileInfo fi = pororoFolder.GetFiles("*.mp*")[0];
		return fi.FullName;
	}

	private AssetType GetAssetType(int talkNumber) {
		return AssetType.None;
	}

	private void Play() {
		Play(false);
	}

	private void Play(bool isHistoryCall) {
		if (Config.Instance.IsDevMode) {
			for (int i = 0; i < aniInfoDic.Count; i++) {
				AniItemInfo aniInfo = aniInfoDic[i];
				Debug.Log(aniInfo.ToString());
			}
		}

		// Resets AniItem's shared index and the loaded list so loading restarts at the first
		// queued asset.
		AniItem.index = 0;
		aniList.Clear();

		StartCoroutine(LoadAsset(0, isHistoryCall));
	}

	private void AddAniDic(AniItem item) {
		if (aniList.Contains(item)) {
			// 이미 리스트에 해당 모델이 추가되어 있으면 추가하지 않는다.
			return;
		}

		aniList.Add(item);
	}

	private IEnumerator LoadAsset(int idx, bool isHistoryCall) {
		// Loading stops after the last entry; a history call skips the final entry. Any audio time
		// left since SetAudioLength is waited out before PickUp.
		if (idx >= aniInfoDic.Count || (isHistoryCall && idx >= aniInfoDic.Count - 1)) {
			float playTime = Time.time - startTime;
			if (playTime < audioLength) {
				playTime = audioLength - playTime;
				yield return new WaitForSeconds(playTime);
			}

			appManager.PickUp();
			yield return StartCoroutine("PlayAsset");
			yield break;
		}
		
		AniItemInfo itemInfo = aniInfoDic[idx];
		// The bundle is read through a file URL; the using block disposes the request after the
		// bundle is processed and unloaded.
		using(WWW www = new WWW("file:///" + itemInfo.assetPath))
		{
			// 다운로드 완료까지 대기
			yield return www;
			// 로딩 된 에셋 번들 가져옴
			AssetBundle bundle = www.assetBundle;
			Util.Log("asset bundle : " + bundle + "=" + idx + "=" + itemInfo.assetPath + "=" + itemInfo.assetType);
			if (itemInfo.assetType == AssetType.PororoPhone) {
				// 뽀로로폰 애니메이션일 경우 에셋에 담긴 프리팹을 인스턴스화 하여 붙임
				GameObject go = Instantiate(bundle.LoadAll(typeof(GameObject))[0]) as GameObject;
				go.transform.parent = models.transform;
				go.transform.localScale = new Vector3(8, 8, 8);
				go.transform.localPosition = new Vector3(0, 0.5f, -5);
				go.transform.Rotate(new Vector3(3, 180, 0));

				pororoAudioClip = bundle.LoadAll(typeof(AudioClip))[0] as AudioClip;

				// In the editor every skinned mesh material is switched to the
				// Self-Illumin/Diffuse shader.
				if (Application.isEditor) {
					foreach (SkinnedMeshRenderer mr in go.GetComponentsInChildren<SkinnedMeshRenderer>()) {
						if (mr.materials.Length > 1) {
							foreach (Material m in mr.materials) {
								m.shader = Shader.Find("Self-Illumin/Diffuse");
							}
						} else {
							mr.material.shader = Shader.Find("Self-Illumin/Diffuse");
						}
					}
				}
				
				// Children whose names contain Proro_Tongue are hidden for every call id except
				// daily_4_4.
				if (pororoPhone.Id != "daily_4_4") {
					for (int i = 0; i < go.transform.childCount; i++) {
						Transform t = go.transform.GetChild(i);
						if (t.name.IndexOf("Proro_Tongue") < 0)
							continue;
						t.gameObject.SetActive(false);
					}
				}
			} else {
				// Clips and sounds are sorted by name so one random index pairs an animation with
				// the sound at the same position; the audio list needs at least as many entries.
				List<ASSETDATA> aniClips = this.ArrayToList(bundle.LoadAll(typeof(AnimationClip)));
				List<ASSETDATA> audioClips = this.ArrayToList(bundle.LoadAll(typeof(AudioClip)));
				
				int assetIdx = GetAssetIndex(aniClips);
				AniItem item = new AniItem(aniClips[assetIdx].GetAniClip(), audioClips[assetIdx].GetAudioClip(), itemInfo.assetType);
				
				GameObject model = models.transform.GetChild(0).gameObject;

				model.animation.AddClip(item.aniClip, item.aniClip.name);
				
				AddAniDic(item);
			}
			//다운로드한 AssetBundle 언로드
			//AssetBundle.Unload() 함수의 인자를 false로 하면
			//씬을 전환해도 씬 내에 존재하는 GameObject는 파괴되지 않는다
			//(에셋 번들에 포함된 에셋 이외의 참조만 해제된다)
			//에셋을 파괴하려면 인자를 true로 한다.
			//(단, 씬에서 에셋을 사용하는 도중에 true 로 하면 게임 오브젝트에 핑크색 표시가 발생한다)
			bundle.Unload(false);
		}
		
		// Pauses 0.3 s, then loads the next index recursively, each level waiting on the next.
		yield return new WaitForSeconds(0.3f);
		idx++;
		yield return StartCoroutine(LoadAsset(idx, isHistoryCall));
	}

	private void SetBackground() {
		string id = pororoPhone.BackgroundName;

		bgInfo = GetAnimationBGInfo(id);

		if (bgInfo != null) {
			appManager.SetCallBG(bgInfo.FileName);
			Transform bg = appManager.callTexture.renderer.transform;
			bg.localPosition = bgInfo.BackgroundPosition;
			bg.localScale = bgInfo.BackgroundScale;
			return;
		}
	}

	/// <summary>
	/// The camera rotation is reset, then the position comes from the table or the default.
	/// Zoom-outs run one after another while zoom-ins run alongside; ZoomInList is read with the
	/// zoom-out index, so it needs at least as many entries.
	/// </summary>
	private IEnumerator PlayAsset() {
		GameObject model = models.transform.GetChild(0).gameObject;
		
		AnimationClip aniClip = model.animation.GetClip("Take 001");
		
		model.animation.Stop();
		appManager.PlaySound(pororoAudioClip);
		model.animation.Play("Take 001");

		ContentsAniInfo aniInfo = GetContentsInfo(pororoPhone.Id);

		float playTime = aniClip.length;
		
		Transform cameraTransform = FindObjectOfType<Camera>().transform;

		cameraTransform.localEulerAngles = DEFAULT_CAMERA_ROTATION;
		
		if (aniInfo != null) {
			Debug.Log(aniInfo);
			cameraTransform.localPosition = aniInfo.CameraPosition;

			List<ZoomInfo> zoomOutList = aniInfo.ZoomOutList;
			List<ZoomInfo> zoomInList = aniInfo.ZoomInList;

			for (int i = 0; i < zoomOutList.Count; i++) {
				if (zoomOutList[i].zoomTime > 0.0f) {
					yield return StartCoroutine(ZoomOut(zoomOutList[i]));
					// Each zoom-out's delay is taken from the remaining wait: a 10 s clip with one
					// zoom-out delayed 2 s waits 8 s after that zoom finishes.
					playTime -= zoomOutList[i].zoomTime;
				}
				
				if (zoomInList[i].zoomTime > 0.0f) {
					StartCoroutine(ZoomIn(zoomInList[i]));
				}

			}
		} else {
			cameraTransform.localPosition = DEFAULT_CAMERA_POSITION;
		}

		yield return new WaitForSeconds(playTime);

		appManager.HangUp();
	}

	/// <summary>
	/// After the delay, moves the camera and, when the call's background map gives non-zero values,
	/// the background position and scale, by a thirtieth of each gap per frame until the camera z
	/// reaches the target z.
	/// </summary>
	private IEnumerator ZoomIn(ZoomInfo aniInfo) {
		float delay = aniInfo.zoomTime;
		Vector3 position = aniInfo.zoomPosition;

		yield return new WaitForSeconds(delay);

		Transform t = FindObjectOfType<Camera>().transform;
		Vector3 bgPostion = INIT_VALUE;
		Vector3 bgScale = INIT_VALUE;
		Transform bg = appManager.callTexture.renderer.transform;
		AnimationBGMapInfo bgMapInfo = null;
		if (bgInfo != null) {
			bgMapInfo = bgInfo.GetBGMapInfo(pororoPhone.Id);
		} else {
			Debug.Log("bgInfo null");
		}

		if (bgMapInfo != null) {
			Debug.Log("bgMapInfo not null");
			if (bgMapInfo.ZoomInPosition != INIT_VALUE) {
				bgPostion = GetZoomInValue(bg.localPosition, bgMapInfo.ZoomInPosition);
			}
			if (bgMapInfo.ZoomInScale != INIT_VALUE) {
				bgScale = GetZoomInValue(bg.localScale, bgMapInfo.ZoomInScale);
			}
		} else {
			Debug.Log("bgMapInfo null");
		}

		Vector3 r = INIT_VALUE;
		Vector3 v = GetZoomInValue(t.localPosition, position);
		if (aniInfo.zoomRotate != INIT_VALUE) {
			Vector3 q = t.localRotation.eulerAngles;
			// Pitch is shifted by -360 before the delta is taken, so a pitch of 6 becomes -354.
			q = new Vector3(q.x - 360, q.y, q.z);
			r = GetZoomInValue(q, aniInfo.zoomRotate);

			Debug.Log(q);
			Debug.Log(aniInfo.zoomRotate);
			Debug.Log(r);
		}

		while (t.localPosition.z < position.z) {
			t.localPosition -= v;

			if (aniInfo.zoomRotate != INIT_VALUE) {
				t.Rotate(-r);
			}

			if (bgPostion != INIT_VALUE) {
				bg.localPosition -= bgPostion;
			}

			if (bgScale != INIT_VALUE) {
				bg.localScale -= bgScale;
			}

			yield return null;
		}
	}

	/// <summary>
	/// E.g. current z -10 and target z -4 give -0.2, which the caller subtracts, adding 0.2 per
	/// frame.
	/// </summary>
	private Vector3 GetZoomInValue(Vector3 current, Vector3 target) {
		return (current - target) / ZOOM_IN_OUT_FRAME;
	}

	/// <summary>
	/// Mirrors ZoomIn for moving back: steps continue while the camera z stays above the target z,
	/// and the rotation delta uses the raw Euler angles.
	/// </summary>
	private IEnumerator ZoomOut(ZoomInfo aniInfo) {
		float delay = aniInfo.zoomTime;
		Vector3 position = aniInfo.zoomPosition;
		
		yield return new WaitForSeconds(delay);
		
		Transform t = FindObjectOfType<Camera>().transform;

		Vector3 r = INIT_VALUE;
		Vector3 v = (t.localPosition - position) / ZOOM_IN_OUT_FRAME;
		if (aniInfo.zoomRotate != INIT_VALUE) {
			Vector3 q = t.localRotation.eulerAngles;
			r = (q - aniInfo.zoomRotate) / ZOOM_IN_OUT_FRAME;
		}

		Debug.Log(v);

		while (t.localPosition.z > position.z) {
			t.localPosition -= v;

			if (aniInfo.zoomRotate != INIT_VALUE) {
				t.Rotate(-r);
			}

			yield return null;
		}
	}

	public void HangUp() {
		// 동요일 경우 가사를 초기화
		lyricsViewer.StopLyricsPlay();
		if (models.transform.childCount == 0) {
			return;
		}

		appManager.StopSound();

		// 먼저 코루틴 중지. 코루틴을 사용 할 경우 generic 타입을 참조하는 과정을 거친다. 이때 오브젝트가 주입되면서 기본 형식을 참조하게 되므로. destroy를 먼저 할 경우 null 참조 에러가 발생한다.
		StopCoroutine("PlayAsset");
		StopAllCoroutines();
		GameObject go = models.transform.GetChild(0).gameObject;
		// Passing true allows destroying the clip asset itself, which stays loaded after its
		// bundle was unloaded with false.
		DestroyImmediate(this.pororoAudioClip, true);
		Util.DestroyGameObjects(go);
		// 코루틴에서 destroy 재생 중인 애니에서 에러 발생하므로 먼저 코루틴을 중지하고 destroy해줘야 한다.
		// try exception으로 잡아보았지만 exception이 잡혀지지 않음
	}

	/// <summary>
	/// Wraps each object with its name as the sort key and sorts through DataCompare; a null or
	/// empty array yields an empty list.
	/// </summary>
	List<ASSETDATA> ArrayToList(UnityEngine.Object[] arrs) {
		List<ASSETDATA> lists = new List<ASSETDATA>();
		
		if (arrs == null || arrs.Length == 0) {
			return lists;
		}

		foreach (UnityEngine.Object obj in arrs) {
			Debug.Log(obj.name);
			ASSETDATA ass = new ASSETDATA();
			ass.szNo = obj.name;
			ass.objData = obj;
			lists.Add(ass);
		}
		
		lists.Sort(new DataCompare());

		return lists;
	}

	private int GetAssetIndex(List<ASSETDATA> list) {
		return UnityEngine.Random.Range(0, list.Count);
	}

}

/// <summary>
/// Pairs a loaded object with its name; each getter returns null when the object is of the other
/// type.
/// </summary>
public class ASSETDATA
{
	public UnityEngine.Object objData;
	public string szNo = "0";
	
	public AnimationClip GetAniClip()
	{
		return objData as AnimationClip;
	}
	
	public AudioClip GetAudioClip()
	{
		return objData as AudioClip;
	}
}

/// <summary>
/// Orders by name string comparison, so "10" sorts before "2".
/// </summary>
public class DataCompare : IComparer<ASSETDATA>
{
	public int Compare(ASSETDATA x, ASSETDATA y)
	{
		return x.szNo.CompareTo(y.szNo);
	}
}

/// <summary>
/// One queued asset. GetHistory joins the path and the type's integer with '^', e.g. "a.unity3d"
/// with type value 2 gives "a.unity3d^2".
/// </summary>
public class AniItemInfo {
	public string assetPath;
    public AssetType assetType;
	
	public AniItemInfo(string assetPath, AssetType assetType) {
		this.assetPath = assetPath;
		this.assetType = assetType;
	}

	public override string ToString ()
	{
		return "[AniItem] Path : " + assetPath;
	}

	public string GetHistory() {
		return this.assetPath + "^" + (int)this.assetType;
	}
}
