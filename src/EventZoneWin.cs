/*
 * Prize result popup. SetPrize stores the prize type and coupon id and, for "POINT" or "PRIZE",
 * loads the message image and OK button sprite. NextProcess closes the popup for POINT, and for
 * PRIZE first opens the coupon info popup for the stored coupon. Any other type gets no image or
 * button, and NextProcess then does nothing.
 */
using UnityEngine;

public class EventZoneWin : CommonPopup {

    
    public UITexture prizeMessage;
    public UISprite popupButton;

    private string prizeType;

    private string couponId;

    public void SetPrize(PopupManager popupManager, string prizeType, string couponId){
        SetPopupManager(popupManager);
        this.prizeType = prizeType;

        this.couponId = couponId;
        // Both known types load the same image and button sprite; only NextProcess treats them
        // differently.
        if (prizeType == "POINT") {
            Util.GetCacheImage("popup_txt_event_coupon_1.png", value => {
                prizeMessage.mainTexture = value;
                Util.SetImage(prizeMessage);
                prizeMessage.MakePixelPerfect();
            });

            Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, popupButton, "bt_ok_2");

        }
        else if (prizeType == "PRIZE") {
            Util.GetCacheImage("popup_txt_event_coupon_1.png", value => {
                prizeMessage.mainTexture = value;
                Util.SetImage(prizeMessage);
                prizeMessage.MakePixelPerfect();
            });

            Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, popupButton, "bt_ok_2");
        }
    }

    private void NextProcess() {
        if(prizeType == "POINT") {
            // 포인트 메세지 -> 확인 버튼 누를 시 : 팝업 사라짐.
            Debug.Log("NextProcess - add point!");
            Close();
        }
        else if (prizeType == "PRIZE") {
            // 경품 메세지 -> 확인 버튼 누를 시 : 경품 입력 받는 부분으로 넘어감.
            Debug.Log("NextProcess - couponId!");
            manager.OpenCouponInfoPopup(couponId);
            Close();
        }
    }
}
