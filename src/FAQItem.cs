/*
 * One FAQ list row, which shows its entry's title and opens a FAQ popup for that entry. SetInfos
 * must run before OpenFAQPopup, because the popup needs the stored manager and info.
 */
using UnityEngine;

public class FAQItem : MonoBehaviour {
	public UILabel title;
	public UISprite background;
	public UISprite icon;
	public FAQPopup faqPopup;
	private FAQInfo faqInfo;
	private FAQManager faqManager;
	
	private void OpenFAQPopup() {
        // The popup is created as a child of the manager's GameObject, not of this row.
        GameObject child = NGUITools.AddChild(faqManager.gameObject, faqPopup.gameObject);
        child.GetComponent<FAQPopup>().SetInfos(faqManager, faqInfo);
	}

    public void SetInfos(FAQManager faqManager, FAQInfo faqInfo)
    {
        this.faqInfo = faqInfo;
        this.faqManager = faqManager;
		title.text = faqInfo.Title;
    }

    void OnEnable()
    {
        Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, background, "list_notice_faq");
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), icon, "bt_faq_view");
    }
}
