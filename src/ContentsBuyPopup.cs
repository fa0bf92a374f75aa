/*
 * Purchase popup for one PlayItem. SetInfos registers it, shows the item's sprite and fills the
 * BuyPanel, and when the panel asks to download, the item starts downloading and the popup closes.
 */
using UnityEngine;

public class ContentsBuyPopup : BaseBuyPopup {

    public BuyPanel buyPanel;
    public SpriteView spriteView;
    private PlayItem playItem;

    public void SetInfos(PopupManager manager, PlayItem playItem) {

        this.playItem = playItem;

        SetPopupManager(manager);

        spriteView.SetInfos(playItem.sprite, playItem.texture);

        buyPanel.SetContents(this, playItem.GetContents());

    }

    public override void StartDownload() {
        playItem.StartDownload();
        Close();
    }

    
}
