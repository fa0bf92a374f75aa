/*
 * Fills the point tab: OnEnable sets the header text and a ticket or coin icon by IsPeriod,
 * OpenSubMenu adds one MainPurchasePointItem per qualifying product once, and PurchaseMenu lets
 * the first tap through.
 */
using UnityEngine;

public class MainPurchasePointItemMenu : MainPurchaseSubMenu {

    public UIGrid pointGrid;
    public GameObject pointItem;
    public UITexture topText;

    public UISprite topCoin;

    private bool isPurchaseStart = false;


    void OnEnable() {
        Util.SetTexture(topText, "shop_top_txt_1.png");
        if (AppData.Instance.IsPeriod)
        {
            Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), topCoin, "shop_top_ticket");
        }
        else
        {
            Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), topCoin, "shop_top_coin");
        }
    }

    public override void OpenSubMenu(MainPurchaseType mainPurchaseType, JSONObject json) {
        isActive = this.mainPurchaseType == mainPurchaseType;
        gameObject.SetActive(isActive);
        if (isActive == false) return;
        if (dataloadSuccess == true) return;
        if (json == null || json.ToString() == "Null") return;

        foreach (JSONObject jsonItem in json.list) {
            // Keeps a product if PointPurchaseView approves its id or its type equals uiKey; only
            // when both fail is it skipped.
            if (!TxtInfo.Instance.PointPurchaseView(Util.ToStringJSon(jsonItem, "id")) && uiKey != Util.ToStringJSon(jsonItem, "type")) continue;
            //무제한 이용권 예외 처리
            if (TxtInfo.Instance.SubsPopupException(Util.ToStringJSon(jsonItem, "id")) && Util.IsTMarket()) continue;
            if (Util.ToStringJSon(jsonItem, "image") == string.Empty) continue;

            GameObject go = NGUITools.AddChild(pointGrid.gameObject, pointItem);
            go.GetComponent<MainPurchasePointItem>().SetInfos(this, new MainPurchaseItem(jsonItem));
            // Set by the first added item, so later opens return early instead of adding
            // duplicates.
            dataloadSuccess = true;
            pointGrid.repositionNow = true;
        }
    }

    public override void PurchaseMenu(MainPurchaseItem mainPurchaseItem) {
        // Once set, nothing in this class clears the flag, so only the first tap reaches Purchase.
        if (isPurchaseStart == true)
            return;
        isPurchaseStart = true;
        Purchase(mainPurchaseItem);
    }
}
