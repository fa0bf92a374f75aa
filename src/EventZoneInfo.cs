/*
 * Two-step form for a prize coupon. The input menu takes a name and phone number, and the check
 * menu shows them back for confirmation; only one menu is active at a time. Confirming sends both
 * values with the coupon id to the coupon register API, while empty input sends the user to the
 * event check popup instead. SetCouponId has to run before the buttons are used, since it
 * registers the popup manager and stores the coupon id they need.
 */
using UnityEngine;

public class EventZoneInfo : CommonPopup {


    public GameObject inputMenu;
    public GameObject checkMenu;

    
    public UITexture checkText;
    public UITexture inputText;
    public UIInput inputName;
    public UIInput inputPhone;
    public UILabel checkName;
    public UILabel checkPhone;

    public UISprite inputOK;
    public UISprite CancelBtn;
    public UISprite OkBtn;

    private string couponId;

    private string winnerName;
    private string winnerPhoneNumber;


    private void Start() {

        MenuOnOff(true);

    }


    public void SetCouponId(PopupManager popupManager, string couponId) {
        SetPopupManager(popupManager);

        this.couponId = couponId;

        Util.GetCacheImage("popup_a.png", value => {
            background.mainTexture = value;
            Util.SetImage(background);
            background.MakePixelPerfect();
        });

        Util.GetCacheImage("popup_txt_event_3.png", value => {
            inputText.mainTexture = value;
            Util.SetImage(inputText);
            inputText.MakePixelPerfect();
        });

        Util.GetCacheImage("popup_txt_event_4.png", value => {
            checkText.mainTexture = value;
            Util.SetImage(checkText);
            checkText.MakePixelPerfect();
        });

        Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, inputOK, "bt_popup_event_2");
        Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, CancelBtn, "bt_cancel_3");
        Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, OkBtn, "bt_ok_3");

    }

    private void InputComplete() {

        winnerName = inputName.label.text;
        winnerPhoneNumber = inputPhone.label.text;

        // Null and empty input both become string.Empty, so the single check below covers both
        // cases.
        if (string.IsNullOrEmpty(winnerName)) {
            winnerName = string.Empty;
        }

        if (string.IsNullOrEmpty(winnerPhoneNumber)) {
            winnerPhoneNumber = string.Empty;
        }

        // If either field is missing, this form closes and the event check popup opens with the
        // same coupon id.
        if (winnerName == string.Empty || winnerPhoneNumber == string.Empty) {
            Debug.Log("InputComplete check name or phone number : " + winnerName + ", " + winnerPhoneNumber);
            manager.OpenEventInfoCheckPopup(couponId);
            Close();
            return;
        }

        // With both fields filled, the form switches to the check menu and shows the entered
        // values.
        MenuOnOff(false);

        checkName.text = winnerName;
        checkPhone.text = winnerPhoneNumber;

    }

    private void MenuOnOff(bool isOn) {

        inputMenu.SetActive(isOn);
        checkMenu.SetActive(!isOn);
    }

    private void CheckYes() {

        // The popup closes after any response, including "error" or an empty one. Only a parsed
        // response with status 0 shows the registration message.
        HttpInstance.Instance.GetPutHttpContent(CalnovexConfig.GetApiCouponRegister(couponId, winnerName, winnerPhoneNumber), string.Empty, false, true, value => {
            if (value == "error" || value == string.Empty) {

            } else {
                JSONObject json = new JSONObject(value);

                int status = Util.ToIntJSon(json, "status");
                if (status == 0) {
                    ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.REGIST_COUPON_OKOK);
                }
            }

            Close();
        });
    }

    /// <summary>
    /// Going back only switches menus, so the input fields keep their previous text.
    /// </summary>
    private void CheckNo() {
        MenuOnOff(true);
    }
}
