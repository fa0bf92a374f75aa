/*
 * Abstract purchase popup: subclasses supply StartDownload, and both purchase requests are passed
 * to the shared popup manager.
 */
using UnityEngine;

public abstract class BaseBuyPopup : CommonPopup {

    public abstract void StartDownload();
    

    public void OpenPurchasePopup() {
        manager.OpenPurchasePopup();
    }

    public void OpenPurchaseMenu() {
        manager.OpenPurchaseMenu();
        Close();
    }

}
