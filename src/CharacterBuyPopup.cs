/*
 * Purchase popup with a BuyPanel. Its Close asks the manager to confirm cancelling while a
 * download is running, and CancelDownload stops the download and destroys the popup directly.
 */
using UnityEngine;

public class CharacterBuyPopup : BaseBuyPopup {

    public BuyPanel buyPanel;

    public override void StartDownload() { }


    public override void Close() {

        if (buyPanel.IsDownloading()) {
            manager.OpenDownloadCancel(this);

        } else {
            ForcedClose();
        }
    }

    public void CancelDownload() {
        buyPanel.CancelDownload();
        ForcedClose();
    }

    private void ForcedClose() {
        DestroyObject(gameObject);
    }
}
