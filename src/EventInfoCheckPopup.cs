/*
 * Event notice popup that keeps a coupon id, registers with the popup manager and loads its text
 * and background from the image cache. NextProcess passes the coupon id to the manager's coupon
 * info popup and closes this one.
 */
using UnityEngine;

public class EventInfoCheckPopup : CommonPopup {


    public UITexture Infobackground;
    public UITexture infoText;
    public UISprite yesBtn;

    string couponId;

    public void SetInfos(PopupManager pmanager, string couponId){

        SetPopupManager(pmanager);
        this.couponId = couponId;
        Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, yesBtn, "bt_popup_event_2");

        // Loaded directly rather than through SetTexture, so neither image plays the popup sound
        // or is reset to alpha 0.
        Util.GetCacheImage("popup_txt_event_9.png", value => {
            infoText.mainTexture = value;
            Util.SetImage(infoText);
            infoText.MakePixelPerfect();
        });

        Util.GetCacheImage("popup_d.png", value => {
            Infobackground.mainTexture = value;
            Util.SetImage(Infobackground);
            Infobackground.MakePixelPerfect();
        });

    }



    /// <summary>
    /// Opens the coupon info popup and closes itself.
    /// </summary>
    void NextProcess()
    {
        manager.OpenCouponInfoPopup(couponId);
        Close();
    }
}
