/*
 * Event banner popup whose background is the event's image. LinkMove opens the event link in the
 * browser for URL events and the main purchase popup for any other type. DoNotOpen stores a
 * PlayerPrefs flag under the prefix plus the event id, and every close sets the static CloseFlag.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventPopup : CommonPopup {

    public const string RG_EVENT_POPUP = "eventPopup+";
    public static bool CloseFlag;
    private EventInfo eventInfo;

    public void SetInfos(PopupManager popupManager, EventInfo eventInfo) {

        SetPopupManager(popupManager);

        this.eventInfo = eventInfo;
        Debug.Log(eventInfo.image);
        SetBackground(eventInfo.image);
    }

    private void LinkMove() {

        switch (eventInfo.type) {

            case "URL":
                Application.OpenURL(eventInfo.link);
                break;
            default:
                manager.OpenMainPurchasePopup();
                break;
        }

        Close();
    }

    private void DoNotOpen() {
        PlayerPrefs.SetInt(RG_EVENT_POPUP + eventInfo.id, 1);
        PlayerPrefs.GetInt(RG_EVENT_POPUP + eventInfo);
        Close();
    }


    public override void Close() {
        CloseFlag = true;
        base.Close();
    }
}
