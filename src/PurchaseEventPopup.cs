/// <summary>
/// Shown after a purchase that the server marks as taking part in an event (applyEventYN "Y").
/// </summary>
public class PurchaseEventPopup : CommonPopup {
	public void SetInfos(PopupManager popupManager) {
		SetPopupManager(popupManager);
		SetBackground("popup_purchase_event.png");
	}
}
