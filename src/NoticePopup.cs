/*
 * Shows one notice's title and body. It registers with the notice manager's PopupManager and loads
 * its background, close sprite and symbol sprite.
 */
using UnityEngine;

public class NoticePopup : CommonPopup
{
	public UILabel title;
	public UILabel body;
	public UISprite exitButton;
	public UISprite titleSimbol;
	private NoticeManager noticeManager;
	private NoticeInfo noticeInfo;

	public void SetInfos (NoticeManager noticeManager, NoticeInfo noticeInfo)
	{
        SetPopupManager(noticeManager.popupmanager);
		this.noticeManager = noticeManager;
		this.noticeInfo = noticeInfo;
		title.text = noticeInfo.Title;
		// Literal backslash-n sequences become real line breaks and div tags are removed. For
		// example, "a\\nb<div>c</div>" shows "a" on one line and "bc" on the next.
		body.text = noticeInfo.Contents.Replace("\\n", "\n").Replace("<div>", string.Empty).Replace("</div>", string.Empty);
		
		SetBackground("popup_a.png");
		ShowSprites ();
	}

	void OnEnable() {
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), exitButton, "bt_close_popup");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), titleSimbol, "ico_notice_popup");
	}
}
