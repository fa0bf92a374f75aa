/*
 * English message table that subclasses InfoMessageKr and overrides its getters, one fixed string
 * each. NETWORK_DOWN_MESSAGE isn't overridden, so it comes from the base class. Several overrides
 * return exactly the base class text, so editing InfoMessageKr does not change them here.
 */
using UnityEngine;

public class InfoMessageEn : InfoMessageKr
{
    public InfoMessageEn()
    {
    }

    public override string FREE_DOWNLOAD
    {
        get { return "Free"; }
    }

    public override string DAY_OVER_FREE_DOWNLOAD
    {
        // The trailing space is part of the value, and POINT_CHARGE, PURCHASE_SUCCESS,
        // POINT_FOR_YOU and REGIST_COUPON_OKOK end with one too. In the Korean and Japanese tables
        // the same message is instead a suffix that starts with a space.
        get { return "Will be free after "; }
    }

    public override string OFF_LINE_MESSAGE
    {
        get { return "Network is unstable. It will be run offline. "; }
    }

    public override string NETWORK_DISCONNECT_WARNING
    {
        get { return "WIFI네트워크를 사용할때만 별포인트가 충전됩니다"; }
    }

    public override string NETWORK_WARNING_COIN_CHARGE
    {
        get { return "WIFI네트워크를 사용할때만 별포인트가 충전됩니다"; }
    }

    public override string POINT_CHARGE
    {
        // POINT_FOR_YOU below returns this same sentence, so both messages read alike in English.
        get { return "You just received points. "; }
    }

    public override string PURCHASE_SUCCESS
    {
        get { return "The payment has been made. Thank you. "; }
    }

    public override string DOWNLOAD_WARNING
    {
        // TopTitle.EditProcess shows this text when the edit button is tapped during a download.
        // DOWNLOAD_WARNING_NO_PLAY returns the same sentence.
        get { return "You can not make a call while downloading"; }
    }

    public override string WRONG_COUPON_ID
    {
        get { return "It is an inappropriate coupon ID. Please re-enter after confirmation."; }
    }

    public override string COMING_SOON_CHARACTER
    {
        get { return "Character is preparing. please wait by moment."; }
    }

    public override string INTRODUCE_INFO_MESSAGE
    {
        get { return "캐릭터 소개 영상은 1회만 볼 수 있습니다."; }
    }

    public override string DOWNLOAD_WARNING_NO_PLAY
    {
        get { return "You can not make a call while downloading"; }
    }

    public override string BACK_BUTTON_DOUBLE_CLICK
    {
        get { return "Press the Back button once more to finish the call"; }
    }

    public override string POINT_FOR_YOU
    {
        get { return "You just received points. "; }
    }

    public override string YOU_PORORO_LOGOUT
    {
        get { return "Pororo account has been logged out."; }
    }

    public override string NO_EDIT_CONVERSATION
    {
        get { return "There is no dialogue to edit"; }
    }

    public override string REGIST_COUPON_OKOK
    {
        get { return "Has been registered. "; }
    }

    public override string PERIOD_SERVICE_AVALIBLE
    {
        get { return "You are using monthly subscription"; }
    }

    public override string CONTENTS_DELETE_TITLE
    {
        get { return "Delete content"; }
    }

    public override string CONTENTS_DELETE_MESSAGE
    {
        get { return "Delete the selected content?"; }
    }

    public override string PURCHASE_BEFORE
    {
        get { return "구매전"; }
    }

    public override string PURCHASE_OK
    {
        get { return "구매성공"; }
    }

    public override string PURCHASE_CANCEL
    {
        get { return "구매취소"; }
    }

    public override string OFFLINE_PURCHASE_WARNING
    {
        get { return "At offline state, you cannot progress the pay"; }
    }

    public override string PLEASE_DOWNLOAD_THE_DIALOGUES
    {
        get { return "You can not make a call. Please download the dialogues."; }
    }
}
