/*
 * Network warning popup whose title and OK sprites are chosen by global id. Its OK closes the
 * popup, and when no app error is flagged and the Intro scene is loaded, it also quits the app.
 */
using UnityEngine;

public class NetworkWarningPopup : CommonMessagePopup
{
    public UISprite titleMessage;

    public void Open(PopupManager managerNW)
    {
		Debug.Log ("1234");
		SetPopupManager(managerNW);

		NGUITools.SetActive(gameObject, true);
    }

    
    public void OnEnable()
    {
		string global = ExternalInterface.Instance.GetGlobalId();
        // The "SG" id reuses the "EN" assets, so the title sprite becomes txt_net_EN and the
        // button atlas becomes Atlas/connection_EN.
        if (global == "SG")
        {
            global = "EN";
        }

        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Intro4"), titleMessage, "txt_net_" + global);
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/connection_" + global), okBtn, "bt_ok_1");
    }

    protected override void CommonOk()
    {
        Close();
        if (AppManager.isError) return;

        if (Application.loadedLevelName == "Intro")
        {
            Application.Quit();
        }
    }
}
