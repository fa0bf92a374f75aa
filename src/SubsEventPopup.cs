/*
 * Subscription offer popup that cannot be dismissed directly: its Close opens the event exit
 * popup, which then calls ForceClose to actually close it. Buying either subscription looks up the
 * stored purchase item, starts the in-app purchase and force-closes. NoMoreTwice saves today's
 * date under a PlayerPrefs key before closing.
 */
using System;
using UnityEngine;
public class SubsEventPopup : CommonPopup, IPopupClose {

	public static string NOMORETWICE_SUBSEVENTPOPUP = "NOMORETWICE_SUBSEVENTPOPUP";

	public UISprite purchaseButton;
	public UISprite purchasePeriodButton;
	public UISprite cancel;

	public void SetInfos (PopupManager manager) {
		isRemovablePopup = false;
		SetPopupManager (manager);

		// The reported app version picks between the two backgrounds; only version "1.1.1" gets
		// the first one.
		bool is_home = ExternalInterface.Instance.GetVersion () == "1.1.1";

		Debug.Log("Version : " + ExternalInterface.Instance.GetVersion());
		if (is_home) {
			SetBackground (ImgInfo.Instance.subs_event_popup);
		} else {
			SetBackground (ImgInfo.Instance.subs_event_popup_2);
		}

		Util.SetSprite (Resources.Load<UIAtlas>("Atlas/Main"), cancel, "bt_bt_shop_close");

		// While a period service is active, the subscription button is greyed and loses its
		// collider, so it cannot be pressed.
		ButtonEnable (purchaseButton, !AppData.Instance.IsPeriodService);
	}

	private void ButtonEnable(UISprite sprite, bool isEnable){
		sprite.color = isEnable ? new Color (1f, 1f, 1f) : new Color (0.5f, 0.5f, 0.5f);
		sprite.collider.enabled = isEnable;
	}

	private void Purchase(){
		Debug.Log ("SUBS EVENT : " + TxtInfo.Instance.pororo_subsId);
		Purchase (TxtInfo.Instance.pororo_subsId);
	}

	private void PurchasePeriod(){
		Debug.Log ("SUBS EVENT : " + TxtInfo.Instance.pororo_periodId);
		Purchase (TxtInfo.Instance.pororo_periodId);
	}

	private void Purchase(string itemId){
		MainPurchaseItem mainPurchaseItem = InstanceDB.Instance.GetPurchaseItem(itemId);
	
		manager.InAppPurchase (mainPurchaseItem.GetPurchaseInfo(), true);
		ForceClose ();
	}

	private void NoMoreTwice(){
		PlayerPrefs.SetString (NOMORETWICE_SUBSEVENTPOPUP, DateTime.Now.ToString ("yyyyMMdd"));
		ForceClose ();
	}

	public override void Close () {
		manager.OpenEventExitPopup (this);
	}

	public void ForceClose(){
		base.Close ();
	}
}
