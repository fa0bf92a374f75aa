/*
 * Lists PaymentItem entries fetched from the purchase API each time the tab is enabled;
 * OpenSubMenu only shows the tab whose type matches.
 */
using UnityEngine;

public class MainPurchasePaymentItemMenu : MainPurchaseSubMenu {
    public UILabel deviceId;
    public GameObject paymentItem;
    public GameObject grid;
    private int jsonCount;

    void OnEnable() {
        HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiPurchase(), false, value => {
         
            if (value == "error" || value == string.Empty) 
                return;
      
            JSONObject json = new JSONObject(value);
                
            // Adds nothing when the entry count is unchanged; a different count adds every entry
            // as new children beside any already present.
            if (jsonCount == json.list.Count) return;
            jsonCount = json.list.Count;

            foreach (JSONObject jsonItem in json.list) {
                // A "null" entry ends the callback, so later entries and the grid reposition are
                // skipped.
                if (jsonItem.ToString() == "null") return;
                GameObject go = NGUITools.AddChild(grid, paymentItem);
                PaymentItem pItem = go.GetComponent<PaymentItem>();
                pItem.SetInfos(jsonItem);
                                
            }
            grid.GetComponent<UIGrid>().repositionNow = true;
        });
    }

    public override void OpenSubMenu(MainPurchaseType mainPurchaseType, JSONObject json) {
        isActive = this.mainPurchaseType == mainPurchaseType;
        gameObject.SetActive(isActive);
        if (isActive == false) return;
    }
}
