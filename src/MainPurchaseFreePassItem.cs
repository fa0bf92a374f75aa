/*
 * Shows one free-pass product: SetInfos keeps the menu and item, picks the normal image or, during
 * period service on Google, Apple or T market, a disabled one, and loads it from the image cache.
 * PurchaseMenu forwards taps to the menu except in that same case.
 */
using UnityEngine;

public class MainPurchaseFreePassItem : MonoBehaviour {

    private MainPurchasFreePassMenu mainPurchaseFreePassMenu;
    private MainPurchaseItem mainPurchaseItem;

    public UITexture texture;

    public void SetInfos(MainPurchasFreePassMenu mainPurchaseFreePassMenu, MainPurchaseItem mainPurchaseItem) {
        this.mainPurchaseFreePassMenu = mainPurchaseFreePassMenu;
        this.mainPurchaseItem = mainPurchaseItem;

        string image = mainPurchaseItem.Image;


        if (Util.IsGoogleMarket() || Util.IsAppleMarket() || Util.IsTMarket())
        {
            if (AppData.Instance.IsPeriodService == true)
            {
                string sp_image = string.Empty;
                
                // With IsPeriod the lookup key gets "_p", e.g. id "pass1" looks up "pass1_p".
                if (AppData.Instance.IsPeriod)
                {
                    sp_image = ImgInfo.Instance.GetPurchaseDisableImage(mainPurchaseItem.Id+"_p");
                }
                else
                {
                    sp_image = ImgInfo.Instance.GetPurchaseDisableImage(mainPurchaseItem.Id);
                }

                Debug.Log("freepassimage:" + sp_image);
                Debug.Log(mainPurchaseItem.Id + ":" + sp_image);

                if (sp_image == string.Empty)
                {
                    // Without a listed image the name is derived: "a/pass_30.png" keeps
                    // "/pass_30.png" with its slash, then becomes "/pass_d.png"; a path lacking
                    // "/" or a later "_" throws here.
                    image = image.Substring(image.LastIndexOf("/"));
                    image = image.Substring(0, image.LastIndexOf("_")) + "_d.png";
                }
                else
                {
                    image = sp_image;
                }
            }

        }

        Util.Log(image);

        name = mainPurchaseItem.Id;
        Util.GetCacheImage(image, value => {
            // Destroys the previous dynamically created texture before replacing it, so repeated
            // loads do not leave it in memory.
            if (texture.hasDynamicMaterial) {
                NGUITools.Destroy(texture.mainTexture);
            }

            Debug.Log("getCacheImage : " + value);
            texture.mainTexture = value;
            Util.SetImage(texture);
            texture.MakePixelPerfect();
            Util.SetActive(texture, true);
            texture.alpha = 1f;
            // Copies the final texture color into the button's default color so its tint resets to
            // it.
            GetComponent<UIButtonColor>().defaultColor = texture.color;

        });
    }

    public void PurchaseMenu() {
        if (Util.IsGoogleMarket() || Util.IsAppleMarket() || Util.IsTMarket())
        {
            if (AppData.Instance.IsPeriodService == true)
            {
                //기간제 서비스 중에는 안내 메시지만 표시
                ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.PERIOD_SERVICE_AVALIBLE);
                return;
            }
        }        

        mainPurchaseFreePassMenu.PurchaseMenu(mainPurchaseItem);
    }

}
