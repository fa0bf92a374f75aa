/*
 * Banner whose image is loaded from the cache for the given BannerInfo. Pressing it asks the
 * PopupManager to open the menu from GetMenuType, then destroys the banner object.
 */
using UnityEngine;

public class ShopBanner : MonoBehaviour
{
	public UITexture bg;
	private BannerInfo bannerInfo;
    private PopupManager popupManager;

    public void SetInfos (PopupManager popupManager, BannerInfo bannerInfo) {
		this.bannerInfo = bannerInfo;
        this.popupManager = popupManager;

        Util.GetCacheImage(bannerInfo.BannerImage, (value) => { 
			bg.mainTexture = value;
			Util.SetImage(bg);
			bg.MakePixelPerfect();
		});
	}

	public void MoveMenu() {

        popupManager.MoveMenu(GetMenuType());
		Close ();
	}
	
	private MenuType GetMenuType() {

		// Always returns MenuType.Vod, whatever bannerInfo holds.
		return MenuType.Vod;
	}
	
	private void Close() {
		GameObject.DestroyObject(this.gameObject);
	}
}
