/*
 * Confirmation popup for stopping a subscription. SetInfos registers it with the popup manager,
 * stores the item and loads the message, button sprites and background. CancelSubscription sends
 * the item's purchase info to the external interface and then closes the popup.
 */
using UnityEngine;

public class CancelSubsPopup : CommonMessagePopup {

    public UISprite cancel;

    private MainPurchaseItem mainPurchaseItem;

    public void SetInfos(PopupManager popupManager, MainPurchaseItem mainPurchaseItem) {

        SetPopupManager(popupManager);

        this.mainPurchaseItem = mainPurchaseItem;
        Util.SetTexture(message, "txt_purchase_stop.png");

        Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, cancel, "bt_close_popup");
        Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, closeBtn, "bt_cancel_3");
        Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, okBtn, "bt_ok_3");

        Util.SetTexture(background, "popup_d.png");
    }

    public void CancelSubscription() {
        ExternalInterface.Instance.CancelSubscription(mainPurchaseItem.GetPurchaseInfo());
        Close();
    }

}
