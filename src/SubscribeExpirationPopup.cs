/*
 * Expiry notice whose two buttons both open the main purchase popup and then close this one.
 */
using UnityEngine;
public class SubscribeExpirationPopup : CommonPopup {

	public void SetInfos(PopupManager popupManager){
		SetPopupManager (popupManager);
		SetBackground (CalnovexConfig.CacheFolder + "popup_a.png");
	}

	public void CoinPurchase() {
		manager.OpenMainPurchasePopup ();
		Close();
	}

	public void FreePassPurchase () {
		manager.OpenMainPurchasePopup ();
		Close();
	}

}
