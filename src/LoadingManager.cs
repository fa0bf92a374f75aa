/*
 * Loading overlay that runs a looping animation as soon as it wakes. It shows a localized progress
 * label and reveals the init progress bar when IntroManager starts a download.
 */
using UnityEngine;
using System.Collections;

public class LoadingManager: MonoBehaviour {
	public UISprite background;
	public UISprite loadingCircle;
	public UISprite loadingText;
	public UISprite progressText;

	public GameObject initBar;
	
	void Awake() {
		StartCoroutine (loadingAnimation ());
	}
	
	IEnumerator loadingAnimation() {
		loadingCircle.atlas = Resources.Load<UIAtlas> ("Atlas/Intro");
		loadingText.atlas = Resources.Load<UIAtlas> ("Atlas/Intro");
		progressText.atlas = Resources.Load<UIAtlas> ("Atlas/Intro3");
		Debug.Log ("loadingAnimation : " + AppData.Instance.LocaleInfo);
		string localInfo = AppData.Instance.LocaleInfo;
		// The sprite name ends with the current locale string, so each locale needs its own sprite
		// in the Intro3 atlas.
		progressText.spriteName = "progress_loading_txt_" + localInfo;

		int loadingTextFrame = 1;
		
		// Repeats forever: when i reaches 9 it is set to 0, and the loop's increment brings it
		// back to 1. Each 0.3 s step moves the circle and alternates text frames 1 and 2.
		for (int i = 1; i < 10; i ++) {
			loadingCircle.spriteName = "ani_loading_3_" + i;
			
			SetCirclePosition(loadingCircle, i);


			loadingText.spriteName = "ani_loading_" + loadingTextFrame;
			if (loadingTextFrame == 1) {
				loadingTextFrame = 2;
			} else {
				loadingTextFrame = 1;
			}

			if (i == 9) {
				i = 0;
			}
			yield return new WaitForSeconds (0.3f);
		}
	}
	
	/// <summary>
	/// Places frame i on a 3x3 grid: i % 3 picks x (1 is -94, 2 is -4, 0 is 88) and the range of i
	/// picks y (1-3 is -58, 4-6 is 43, 7-9 is 144), e.g. i = 5 gives (-4, 43). An i outside 1-9
	/// gives (0, 0).
	/// </summary>
	void SetCirclePosition(UISprite loadingCircle, int i) {
		float x = 0f;
		float y = 0f;
		for (int j = 1; j < 10; j++) {
			if (j == i) {
				if (i % 3 == 1) {
					x = -94f;
				} else if (i % 3 == 2) {
					x = -4f;
				} else if (i % 3 == 0) {
					x = 88f;
				}
				
				if (i < 4) {
					y = -58f;
				} else if (i < 7) {
					y = 43f;
				} else if (i < 10) {
					y = 144f;
				}
			}
		}

		loadingCircle. transform.localPosition = new Vector3(x, y, 0f);
	}

	public void InitDownload() {
		initBar.SetActive (true);
	}

}
