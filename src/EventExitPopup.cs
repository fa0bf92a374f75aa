/*
 * Confirmation shown when another popup tries to close: it styles its three buttons and background
 * and keeps the caller. On ok it closes itself and then force-closes that caller.
 */
using UnityEngine;
public class EventExitPopup : CommonPopup {

	private IPopupClose popup;

	public UISprite cancel;
	public UISprite closeBtn;
	public UISprite okBtn;
	
	public void SetInfos (PopupManager popupManager, IPopupClose popup) {
		SetPopupManager (popupManager);
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, cancel, "bt_close_popup");
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, closeBtn, "bt_cancel_3");
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, okBtn, "bt_ok_3");
		SetBackground (ImgInfo.Instance.exit_event_popup);

		this.popup = popup;
	}

	private void CommonOk(){
		Close ();
		popup.ForceClose ();
	}
}
