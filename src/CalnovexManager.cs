/*
 * Runs the call screen panel. SetAppManager hides it at registration, and PororoCall shows it for
 * any character group except "SONG"; that group only gets its flags reset. Showing the panel runs
 * OnEnable, which loads the locale's connection atlas and sets the sprites. It then fades in the
 * end button after 2 s and plays each child CalnovexAnimator forward. PickUp resets the phone
 * rotation and hides the check and info sprites. CallEnd and HangUp hide the end button and
 * deactivate the panel.
 */
using UnityEngine;
using System.Collections;

public class CalnovexManager : BasePanelManager {

	public UISprite mouse;
	public UISprite phone;
	public UITexture calnovex;
	public UISprite callInfo;
	public UISprite treeRight;
	public UISprite treeLeft;
	public UISprite callButton;
	public UISprite callCheck;
	public UISprite snowBottom;
	
	public UIImageButton callend;

	bool isBlink;
	bool isHangUp;

	UIAtlas atlasConnection;
	
	bool isPickUpPhone;
		
	void OnEnable()
	{
		string globalId = ExternalInterface.Instance.GetGlobalId();
		// "SG" reuses the EN atlas, and any other id picks Atlas/Connection_<id>; for example,
		// "JP" loads Atlas/Connection_JP.
		if(globalId == "SG"){
			globalId = "EN";
		}
		atlasConnection = Resources.Load<UIAtlas>("Atlas/Connection_"+globalId);
		
		
        // All four button states use the same sprite, so the button looks the same when hovered,
        // pressed or disabled.
        callend.target.atlas = atlasConnection;
		callend.normalSprite = "bt_end_2";
	    callend.hoverSprite = "bt_end_2";
	    callend.pressedSprite = "bt_end_2";
	    callend.disabledSprite = "bt_end_2";

		Util.SetSprite(atlasConnection, callInfo, "btn_end");
		Util.SetSprite(atlasConnection, treeRight, "cam_tree_1");
        Util.SetSprite(atlasConnection, treeLeft, "cam_tree_2");
		Util.SetSprite(atlasConnection, snowBottom, "cam_tree_ground");
	}
	
	public override void SetAppManager(AppManager appManager)
	{
		base.SetAppManager(appManager);
		
		gameObject.SetActive(false);
	}
	
	public override void PororoCall(CTPororoPhone character)
	{
		if(character.GroupId == "SONG")
		{
			isPickUpPhone = false;
			isBlink = false;
			isHangUp = false;
		}
		else
		{		
			// Activation has to come first, because Unity won't start a coroutine on an inactive
			// object, and it runs OnEnable so the atlas is loaded before the sprites use it.
			gameObject.SetActive(true);
		
			isPickUpPhone = false;
			isBlink = false;
			isHangUp = false;
			StartCoroutine(DelayActive());
		
			Util.SetTexture(calnovex, "cam_house.png");
			AnimationPlay(true);
		}
	}

	void AnimationPlay(bool isForward)
	{
		// Without the includeInactive flag, only animators on active children are found and
		// played.
		CalnovexAnimator[] calnovexAnis = GetComponentsInChildren<CalnovexAnimator>();
		foreach(CalnovexAnimator calnovexAni in calnovexAnis)
		{
			calnovexAni.Play(isForward);
		}
	}
	
	IEnumerator DelayActive()
	{
		// The end button appears 2 s after the call starts, from transparent, and gains 0.05 alpha
		// per frame, so it reaches full opacity after about 20 frames.
		yield return new WaitForSeconds(2f);
		Util.SetActive(callend, true);
		UISprite sprite = callend.GetComponentInChildren<UISprite>();
		sprite.alpha = 0f;
		while(sprite.alpha < 1f)
		{
			yield return null;
			sprite.alpha += 0.05f;
		}
	}
	
	public override void PickUp()
	{
		isPickUpPhone = true;	
		phone.transform.rotation = new Quaternion(0, 0, 0, 1);
	
		Util.SetActive(callCheck, false);		
		Util.SetActive(callInfo, false);
		Util.SetTexture(calnovex, "cam_house.png");
	}
	
	public void CallEnd()
	{
		callend.GetComponentInChildren<UISprite>().alpha = 0f;
		Util.SetActive(callend, false);
		
		// The app manager is told before the panel is deactivated, and deactivating stops this
		// object's running coroutines, such as a fade still in progress.
		appManager.HangUp();
		gameObject.SetActive(false);
	}
	
	public override void HangUp(MenuType menuType)
	{
		Util.SetActive(callend, false);
		isHangUp = true;
		AnimationPlay(false);
		
		gameObject.SetActive(false);
	}
	
	public override void OpenMenu(MenuType menuType){}
}
