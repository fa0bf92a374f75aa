/*
 * Plays a loading transition around video playback. Three background panels slide in from off
 * screen, a spinner and two alternating loading sprites run, and then the panels slide back out
 * and the object deactivates itself. The isOnOff value from SetInfo, which should be set before
 * enabling, picks which public static flag reports each stage. This class sets those flags to true
 * and never resets them.
 */
using UnityEngine;
using System.Collections;

public class VodIndicator : MonoBehaviour {

	public UISprite spinobj;
	public UISprite loading1;
	public UISprite loading2;

	public UISprite BG_up;
	public UISprite BG_down;
	public UISprite BG_left;

	private bool isOnOff;
	/// <summary>
	/// Guards against starting SpinLoading twice; it is reset on enable because deactivation
	/// stopped the earlier coroutine.
	/// </summary>
	private bool isSpinning = false;

	private AppManager appmanager;

	public static bool isLoadingEnd = false;
	public static bool isLoadingEndBack = false;
	public static bool isAniStart = false;



	void OnEnable()
	{
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Vod/AsVodPlay1"), loading1, "bg_screen_ani_load_1");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Vod/AsVodPlay1"), loading2, "bg_screen_ani_load_2");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Vod/AsVodPlay1"), spinobj, "bg_screen_ani_load_3");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Vod/AsVodPlay1"), BG_up, "bg_screen_ani_3");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Vod/AsVodPlay2"), BG_down, "bg_screen_ani_2");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Vod/AsVodPlay2"), BG_left, "bg_screen_ani_1");


		isSpinning = false;

		// Both branches do the same thing, so isOnOff changes only which flags the coroutines
		// raise.
		if(!isOnOff)
		{
			SetStartAnimationLoading();
			StartCoroutine(SpinObject());
		}
		else
		{
			SetStartAnimationLoading();
			StartCoroutine(SpinObject());

		}




	}
	
	/// <summary>
	/// Puts the panels at their off-screen start positions and hides the spinner and loading
	/// sprites. These positions must differ from the targets in SpinObject by whole multiples of
	/// 50, because the coroutines move in steps of 50 and stop only on an exact match.
	/// </summary>
	void SetStartAnimationLoading(){
		loading1.gameObject.SetActive(false);
		loading2.gameObject.SetActive(false);
		spinobj.gameObject.SetActive(false);

		UISprite spinobj_temp = spinobj.GetComponent<UISprite>();
		UISprite BG_up_temp = BG_up.GetComponent<UISprite>();
		UISprite BG_down_temp = BG_down.GetComponent<UISprite>();
		UISprite BG_left_temp = BG_left.GetComponent<UISprite>();
		BG_up_temp.transform.localPosition = new Vector3(30,1120,0);
		BG_down_temp.transform.localPosition = new Vector3(33,-1120,0);
		BG_left_temp.transform.localPosition = new Vector3(-990,0,0);

		spinobj_temp.width = 900;
		spinobj_temp.height = 900;
		BG_up_temp.width = 900;
		BG_up_temp.height = 750;
		BG_down_temp.width =900;
		BG_down_temp.height = 750;
		BG_left_temp.width = 512;
		BG_left_temp.height = 1500;

	}

	void SetEndAnimationLoading(){
		loading1.gameObject.SetActive(true);
		loading2.gameObject.SetActive(true);
		spinobj.gameObject.SetActive(true);

		UISprite spinobj_temp = spinobj.GetComponent<UISprite>();
		UISprite BG_up_temp = BG_up.GetComponent<UISprite>();
		UISprite BG_down_temp = BG_down.GetComponent<UISprite>();
		UISprite BG_left_temp = BG_left.GetComponent<UISprite>();
		BG_up_temp.transform.localPosition = new Vector3(30,370,0);
		BG_down_temp.transform.localPosition = new Vector3(33,-370,0);
		BG_left_temp.transform.localPosition = new Vector3(-240,0,0);

		spinobj_temp.width = 900;
		spinobj_temp.height = 900;
		BG_up_temp.width = 900;
		BG_up_temp.height = 750;
		BG_down_temp.width =900;
		BG_down_temp.height = 750;
		BG_left_temp.width = 512;
		BG_left_temp.height = 1500;
	}

	public void SetInfo (AppManager appmanager,bool isOnOff)
	{
		this.isOnOff = isOnOff;
		this.appmanager = appmanager;

	}

	/// <summary>
	/// Moves each panel 50 units every 0.05 seconds until all three reach their targets: 1120 to
	/// 370, -1120 to -370 and -990 to -240 are 15 steps each, a little under a second.
	/// </summary>
	IEnumerator SpinObject() {
		UISprite up = BG_up.GetComponent<UISprite>();
		UISprite down = BG_down.GetComponent<UISprite>();
		UISprite left = BG_left.GetComponent<UISprite>();
		bool isUp = false;
		bool isDown = false;
		bool isLeft = false;

		while(true) {
			yield return new WaitForSeconds(0.05f);
			if(up.transform.localPosition.y != 370){up.transform.localPosition += new Vector3(0,-50,0);}else{isUp= true;}
			if(down.transform.localPosition.y != -370){down.transform.localPosition += new Vector3(0,50,0);}else{isDown= true;}
			if(left.transform.localPosition.x != -240){left.transform.localPosition += new Vector3(50,0,0);}else{isLeft= true;}
			if(isUp && isDown && isLeft){
				// When isOnOff is false, reaching the closed position raises isLoadingEnd before
				// the panels open again.
				if(!isOnOff){isLoadingEnd = true;}
				StartCoroutine(BackSpinObject());
				yield break;
			}
		}
	}

	IEnumerator BackSpinObject() {
		UISprite up = BG_up.GetComponent<UISprite>();
		UISprite down = BG_down.GetComponent<UISprite>();
		UISprite left = BG_left.GetComponent<UISprite>();
		bool isUp_back = false;
		bool isDown_back = false;
		bool isLeft_back = false;
		// Starting it by name keeps the spinner running while the panels stay closed for 2
		// seconds.
		if(!isSpinning){StartCoroutine("SpinLoading");}
		yield return new WaitForSeconds(2f);

		while(true) {


			yield return new WaitForSeconds(0.05f);
			if(up.transform.localPosition.y != 1120){up.transform.localPosition += new Vector3(0,50,0);}else{isUp_back= true;}
			if(down.transform.localPosition.y != -1120){down.transform.localPosition += new Vector3(0,-50,0);}else{isDown_back= true;}
			if(left.transform.localPosition.x != -990){left.transform.localPosition += new Vector3(-50,0,0);}else{isLeft_back= true;}
			if(isUp_back && isDown_back && isLeft_back){
				// Once all three panels are back, a 1 second pause comes before the flag.
				// Deactivating the object then stops every coroutine on it, which ends this loop
				// and SpinLoading.
				if(isOnOff)
				{
					yield return new WaitForSeconds(1f);
					isLoadingEndBack = true;
					Debug.LogError("back spin 4");


					this.gameObject.SetActive(false);
				}
				else
				{

					yield return new WaitForSeconds(1f);
					isAniStart = true;
					Debug.LogError("spin 4");
					this.gameObject.SetActive(false);
				}
			}

		}
	}


	/// <summary>
	/// Every 0.1 seconds, turns the spinner 10 more degrees and swaps which of the two loading
	/// sprites is visible.
	/// </summary>
	IEnumerator SpinLoading(){
		isSpinning = true;
		Debug.LogError("spin start");
		bool loading = false;
		float added = 0f;
		while(true){
			yield return new WaitForSeconds(0.1f);
			
			loading = !loading;
			added += 10;
			spinobj.gameObject.SetActive(true);
			spinobj.transform.localRotation = Quaternion.Euler(0, 0, added);
			loading1.gameObject.SetActive(loading);
			loading2.gameObject.SetActive(!loading);
		}
	}
}
