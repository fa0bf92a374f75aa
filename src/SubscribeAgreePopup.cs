/*
 * Agreement step before a purchase: the agree sprite's name also serves as its state, and BtnOnOff
 * flips it while turning the purchase button's collider on or off.
 */
using UnityEngine;
public class SubscribeAgreePopup : CommonPopup {

	private const string SUBSCRIBE_AGREE = "SUBSCRIBE_AGREE";

	public UISprite agree;
	public UISprite purchaseBtn;

	private string purKey;

	private string agreeOnOff;


	public void SetInfos(string appId, PopupManager popupManager){
		SetPopupManager (popupManager);
		SetBackground (CalnovexConfig.CacheFolder + "popup_a.png");

		purKey = appId;
		// Passing the off name sets the sprite to "bt_agree_on" and disables the purchase button,
		// so the popup opens in that state.
		BtnOnOff ("bt_agree_off");
	}

	public void BtnClick(){
		BtnOnOff (agree.spriteName);
	}

	public void Purchase(){
		// Purchase goes ahead only in the state where the button's collider is enabled.
		if (agree.spriteName == "bt_agree_off") {
			ExternalInterface.Instance.Purchase (purKey);
			Close ();
		}
	}

	private void BtnOnOff (string spriteName) {
		if(spriteName == "bt_agree_off"){
			agree.spriteName = "bt_agree_on";
			purchaseBtn.collider.enabled = false;
		}else{
			agree.spriteName = "bt_agree_off";
			purchaseBtn.collider.enabled = true;
		}
	}


	public void SetBack (UITexture texture, string imagePath)
	{
		texture.alpha = 0;

		Util.GetCacheImage(imagePath, delegate(Texture value) {
			texture.mainTexture = value;
			Util.SetImage(texture);
			texture.MakePixelPerfect();
		});
	}
}
