using UnityEngine;

/// <summary>
/// Promotion of one in-app product, queued from the app info's "eventPurchase" and shown after the
/// event popup.
/// </summary>
public class EventPurchasePopup : CommonPopup {
	/// <summary>
	/// PlayerPrefs key prefix; InstanceDB skips a promotion whose key holds 1.
	/// </summary>
	public const string RG_PURCHASE_POPUP = "inAppPurchasePopup+";

	private PurchasePopupInfo info;

	public void SetInfos(PopupManager popupManager, PurchasePopupInfo info) {
		SetPopupManager(popupManager);
		this.info = info;
		SetBackground(info.Image);
	}

	private void Purchase() {
		MainPurchaseItem item = InstanceDB.Instance.GetPurchaseItem(info.ProductId);
		manager.InAppPurchase(item.GetPurchaseInfo(), item.SubsType == "SUBS");
		Close();
	}

	private void DoNotOpen() {
		PlayerPrefs.SetInt(RG_PURCHASE_POPUP + info.Id, 1);
		Close();
	}
}
