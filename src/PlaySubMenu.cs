/*
 * Submenu panel that owns a PlayItemGroupManager and passes calls between it and the app manager.
 * Purchase, play and download-popup requests from items go up to appManager, while zip results and
 * edit modes go down to the item manager. OpenMenu shows this panel only when the requested menu
 * type equals its own menuType.
 */
using UnityEngine;

public class PlaySubMenu : BasePanelManager {

    protected bool isDataSetSuccess;
    public PlayItemGroupManager playItemManager;
    public TopTitle titleMenu;
    public MenuType menuType;

    public void OpenDownloadPopup(PlayItem playItem) {
        appManager.OpenDownloadPopup(playItem);
    }


    public void Purchase(Contents contents) {
        appManager.ContentsPurchase(contents);
    }

    public void Play(PlayItem playItem) {
        appManager.Play(playItem);
    }


    public override void ZipEnd(bool isSuccess, string id) {

        // When no item manager is assigned, zip results are dropped.
        if (playItemManager != null) {
            playItemManager.ZipEnd(isSuccess, id);
        }
    }

    public void SetEditMode() {
        playItemManager.SetEditMode(EditMode.Edit);
    }

    public void SetNormalMode() {
        playItemManager.SetEditMode(EditMode.Normal);
    }

    public void SetEditDeleteMode() {
        playItemManager.SetEditMode(EditMode.Delete);
    }

    public void SetDeleteMode() {
        titleMenu.SetDeleteMode(playItemManager.IsDeleteCheck());
    }

    public override void PororoCall(CTPororoPhone character) {}

    public override void PickUp() { }

    public override void HangUp(MenuType menuType) {
    }

    public override void OpenMenu(MenuType mt) {
        Debug.Log(menuType + " / " + mt);
        gameObject.SetActive(mt == menuType);

    }

   
}
