/*
 * Shows a message popup whose OK button, like FreepassPurchase, opens the purchase menu through
 * manager.
 */
using UnityEngine;

public class FreePassAndPointPurchasePopup : CommonMessagePopup {
    public void SetInfos(PopupManager manager)   {
        SetPopupManager(manager);
        SetTextures("popup_b.png", "popup_text_2.png");
    }
   

    protected override void CommonOk()   {
        manager.OpenPurchaseMenu();
    }

    void FreepassPurchase() {
        manager.OpenPurchaseMenu();
    }
}
