/*
 * Shows one FAQInfo entry: SetInfos links the PopupManager and fills the title, body and
 * background, while OnEnable skins the close button and title icon from the Alarm atlas.
 */
using UnityEngine;

public class FAQPopup : CommonPopup {
    public UILabel title;
    public UILabel body;

    public UISprite exitButton;
    public UISprite titleSimbol;

    FAQManager faqManager;
    FAQInfo faqInfo;

    public void SetInfos(FAQManager faqManager, FAQInfo faqInfo)   {
        SetPopupManager(faqManager.popupmanager);
        this.faqManager = faqManager;
        this.faqInfo = faqInfo;
        title.text = faqInfo.Title;
        // Turns each backslash followed by n into a real line break and strips div tags, so such
        // text shows on separate lines.
        body.text = faqInfo.Contents.Replace("\\n", "\n").Replace("<div>", string.Empty).Replace("</div>", string.Empty);
        body.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        SetBackground("popup_a.png");
    }

    private void OnEnable()
    {
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), exitButton, "bt_close_popup");
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), titleSimbol, "ico_faq_popup");
    }
   
}
