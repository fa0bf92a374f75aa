/*
 * Popup shown when points are lacking. Its OK button opens the main purchase menu through the
 * PopupManager and then closes the popup.
 */
using UnityEngine;

public class PointPurchasePopup : CommonMessagePopup
{
    public PointPurchasePopup()
    {
    }

	public void SetInfos(PopupManager manager)
	{
		SetPopupManager(manager);
		SetTextures("popup_b.png", "txt_coin.png");
		
	}

    protected override void CommonOk()
    {
        manager.OpenPurchaseMenu();
        Close();
    }

	void OnEnable() {
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), closeBtn, "bt_close_popup");
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, okBtn, "bt_buy_coin");
	}
}
