/*
 * Shows one point product: SetInfos picks the normal image or, during period service, a disabled
 * one, shows the detail button when allowed, and loads the image from cache. PurchaseMenu and
 * DetailView call back into MainPurchasePointItemMenu.
 */
using UnityEngine;

public class MainPurchasePointItem : MonoBehaviour {

    private MainPurchasePointItemMenu mainPurchasePointItemMenu;
    private MainPurchaseItem mainPurchaseItem;

    public UITexture texture;
    public GameObject detailView;

    public void SetInfos(MainPurchasePointItemMenu mainPurchasePointItemMenu, MainPurchaseItem mainPurchaseItem) {
        this.mainPurchasePointItemMenu = mainPurchasePointItemMenu;
        this.mainPurchaseItem = mainPurchaseItem;

        string image = mainPurchaseItem.Image;
        if (AppData.Instance.IsPeriodService == true)
        {
            string sp_image = string.Empty;
            if (AppData.Instance.IsPeriod)
            {
                // With IsPeriod the disabled-image lookup uses the id plus "_p".
                sp_image = ImgInfo.Instance.GetPurchaseDisableImage(mainPurchaseItem.Id + "_p");

            }
            else
            {
                sp_image = ImgInfo.Instance.GetPurchaseDisableImage(mainPurchaseItem.Id);
            }


            if (sp_image == string.Empty)
            {
                // No listed image: "a/coin_100.png" becomes "/coin_100.png", then "/coin_d.png"; a
                // path without "/" or a later "_" throws.
                image = image.Substring(image.LastIndexOf("/"));
                image = image.Substring(0, image.LastIndexOf("_")) + "_d.png";
            }
            else
            {
                image = sp_image;
            }

        }
        if (!AppData.Instance.IsPeriod)
        {
            // Only set when IsPeriod is off; otherwise detailView keeps its scene state.
            detailView.SetActive(TxtInfo.Instance.PointPurchaseView(mainPurchaseItem.Id));
        }
        Util.GetCacheImage(image, value => {
            //로드한 이미지에 동적으로 생성된 아틀라스메모리(이미지?)가 남아있으면 날려버림(현재 리소스요 처리에 방해가 됨)
            if (texture.hasDynamicMaterial) {
                NGUITools.Destroy(texture.mainTexture);
            }

            texture.mainTexture = value;
            Util.SetImage(texture);
            texture.MakePixelPerfect();
            Util.SetActive(texture, true);
            texture.alpha = 1f;
            // The button's default color follows the loaded texture so its tint resets to it.
            GetComponent<UIButtonColor>().defaultColor = texture.color;

        });
    }

    public void PurchaseMenu() {
        // During period service, taps only show the info message and never reach the menu.
        if (AppData.Instance.IsPeriodService == true)
        {
            //기간제 서비스 중에는 안내 메시지만 표시
            ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.PERIOD_SERVICE_AVALIBLE);
            return;
        }
        mainPurchasePointItemMenu.PurchaseMenu(mainPurchaseItem);
    }

    private void DetailView() {
        mainPurchasePointItemMenu.DetailView(mainPurchaseItem.purchaseType);
    }
}
