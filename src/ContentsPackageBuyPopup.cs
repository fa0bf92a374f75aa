/*
 * Package purchase popup. SetInfos stores the package, registers with the popup manager and loads
 * the background, package and message images in sequence. It then reveals a rope sprite derived
 * from the package id once the message image is fully visible. Buying compares AppData Coin with
 * the package price and either opens the point purchase popup or asks MainManager to buy the
 * package. Each purchase or download action closes the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ContentsPackageBuyPopup : BaseBuyPopup {


    public UITexture purchaseItem;
    public UISprite cancel;
    public UISprite close;
    public UITexture purchaseText;
    public UITexture discountImage;
    public UITexture purchaseMsgItem;
    public UISprite rope;
    

    private MainItem mainCategory;

    private MainManager mainManager;

    private Package package;
  
    public void SetInfos(PopupManager manager, MainManager mainManager, Package package, MainItem mainCategory) {

        // Stays hidden until SetCacheImage has chosen its sprite name.
        rope.enabled = false;

        this.mainManager = mainManager;
        this.package = package;
        this.mainCategory = mainCategory;

        SetPopupManager(manager);

        Dictionary<string, UITexture> dic = new Dictionary<string, UITexture>();
        // The three paths are dictionary keys, so two identical image paths would make Add throw.
        dic.Add(CalnovexConfig.CacheFolder + "popup_a.png", background);
        dic.Add(package.PopupImage, purchaseItem);
        dic.Add(package.MessageImage, purchaseMsgItem);

        // This is the only image loaded through SetTexture, so it is the one that plays the popup
        // sound.
        SetTexture(purchaseText, "txt_buy_2_7.png");

        StartCoroutine(SetTextures(dic));
        StartCoroutine(SetCacheImage(rope, package.Id));
    }

    public void PackagePurchase() {
        

        Debug.Log("PACKAGE PRICE : " + package.Price + ", COIN : " + AppData.Instance.Coin);

        // With Coin 30 and Price 50 the point purchase popup opens, and with Coin 50 the package
        // is bought; the popup closes either way.
        if (AppData.Instance.Coin < package.Price) {
            mainManager.OpenPointPurchasePopup();
        }
        else {
            mainManager.ContentsPackagePurchase(mainCategory, package);
        }

        Close();
    }

    public override void StartDownload() {
        Close();
    }

    public void PackageDownload() {
        manager.PororoPackageDownload(mainCategory, package);
        Close();
    }

    private IEnumerator SetCacheImage(UISprite rope, string id) {

        // Polls each frame until the message image's alpha reaches 1.
        while (purchaseMsgItem.alpha < 1) {
            yield return null;
        }

        // The id must contain an underscore, or IndexOf returns -1 and Substring throws. For
        // example, "song_01" gives the type "song" and the sprite "song_rope_3_1".
        string contentsType = id.Substring(0, id.IndexOf('_'));

        rope.spriteName = contentsType + "_rope_" + GetContentsTypeIndex(contentsType) + "_1";

        rope.enabled = true;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Unknown types fall back to 1, the same index as memorial.
    /// </summary>
    private int GetContentsTypeIndex(string contentsType) {

        if (contentsType == "memorial") {
            return 1;
        }
        else if (contentsType == "place") {
            return 2;
        }
        else if (contentsType == "song") {
            return 3;
        }
        else if (contentsType == "daily") {
            return 4;
        }
        else if (contentsType == "play") {
            return 5;
        }
        else if (contentsType == "quiz") {
            return 6;
        }
        else if (contentsType == "phone") {
            return 7;
        }
        else {
            return 1;
        }
    }
}
