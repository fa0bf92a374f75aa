/*
 * Shows a link button only when the locale is "KR" and opens a linked app on request. Awake polls
 * each frame until the locale info is set, then loads the button sprite and hides the whole object
 * for any other locale. The open handler refuses while a download runs or when the menu is locked,
 * and stores the link and package in AppData before asking it for the app to open.
 */
using UnityEngine;
using System.Collections;

public class FreePointCharge : MonoBehaviour {

	public UISprite pororoLink;
	public GameObject recommendApp;
	public PopupManager popupmanager;

	private const float MAX_ANI_COUNT = 17f;
	private Vector2 starInfo = new Vector2 (1.5f, 1.26f);
	private Vector2 logoSize = new Vector2 (220f, 158f);
	private Vector2 calnovexSize = new Vector2 (160f, 161f);
	private Vector2 infoAni = new Vector2 (3f, 2.5f);

	void SetImageSize (UISprite sprite, Vector2 size) {
		sprite.height = (int)size.y;
		sprite.width = (int)size.x;
	}
	
	/// <summary>
	/// After a three-second delay, this loops forever, alternating between an 18-frame pass (17
	/// down to 0) and a pass of one frame, 13 frames, a one-second wait, 40 frames, a 2.5-second
	/// wait and 13 more frames.
	/// </summary>
	IEnumerator Start () {
		yield return new WaitForSeconds (3f);
		bool pingPong = true;
		while (true) {
			if (pingPong) {
				for (float i = MAX_ANI_COUNT; i >= 0; i--) {
					yield return null;
				}
			} else {
				yield return null;
				for (int i = 0; i < 27; i++) {
					if (i < 13) {
						yield return null;
					} else if (i == 13) {
						yield return new WaitForSeconds (1.0f);
						for (int q = 0; q < 2; q++) {
							for (int j = 0; j < 20; j++) {
								yield return null;
							}
						}
						
						yield return new WaitForSeconds (2.5f);
					} else {
						yield return null;
					}
				} 
			}
			pingPong = !pingPong;
		}
	}

	void Awake() {
		StartCoroutine (LocaleInfoReady ());
	}

	IEnumerator LocaleInfoReady(){
		while( AppData.Instance.LocaleInfo == null ){
			yield return null;
		}
		bool usePororoTv = AppData.Instance.LocaleInfo == "KR";
		Debug.Log("POROROTV JAPAN NO DISPLAY = "+usePororoTv);
		if( usePororoTv ){
			StartCoroutine (SetAtalsImage ());
		}
		gameObject.SetActive (usePororoTv);
	}

	void OpenRecommendApp(){
		recommendApp.SetActive (true);
	}

	void OpenPororoTV() {
		if(DownloadManager.Instance.IsDownloading()) {
			ExternalInterface.Instance.ShowMessage( InfoMessage.Instance.DOWNLOAD_WARNING );
			return;
		}
		if(AppManager.UnuseMenu) {
			return;
		}
		AppData appData = AppData.Instance;
		appData.RecommendAppMarketLink = TxtInfo.Instance.pororotv_market_link;
		appData.RecommendAppPackage = TxtInfo.Instance.pororotv_package;
		ExternalInterface.Instance.OpenApp (appData.GetRecommendApp());
	}

	IEnumerator SetAtalsImage(){
		Util.SetSprite (Resources.Load<UIAtlas> ("Atlas/Contents"), pororoLink, "bt_link_tv");
		yield return null;
	}
}
