/*
 * One notice list row. It shows its entry's title, skins its background, icon and view icon on
 * enable, and opens a notice popup for the entry. SetInfos must run before the popup is opened.
 */
using UnityEngine;

public class NoticeItem : MonoBehaviour {
	public UILabel title;
	public UISprite background;
	public UISprite icon;
	public UISprite noticePopupIcon;
	public NoticePopup noticePopup;
    private NoticeInfo noticeInfo;
    private NoticeManager noticeManager;
	
	private void OpenFAQPopup() {
        // The popup is created as a child of the NoticeManager's GameObject and receives that
        // manager and this row's notice.
        GameObject child = NGUITools.AddChild(noticeManager.gameObject, noticePopup.gameObject);
        child.GetComponent<NoticePopup>().SetInfos(noticeManager, noticeInfo);
	}
	
	public void SetInfos(NoticeManager noticeManager, NoticeInfo noticeInfo)
    {
        this.noticeInfo = noticeInfo;
        this.noticeManager = noticeManager;
		title.text = noticeInfo.Title;
    }

    void OnEnable()
    {
        Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, background, "list_notice_faq");
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), icon, "ico_notice_list");
        Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), noticePopupIcon, "bt_notice_view");
    }
}
