/*
 * Buy popup for one contents item that shows the phone character's color image. When purchase is
 * triggered, it asks the PopupManager to buy the item and then closes.
 */
using UnityEngine;

public class PororoContentsBuyPopup : BaseBuyPopup
{
	public UITexture buyContents;
	private CTPororoPhone pororoPhone;
	private MainContentsItem mainContentsItem;

	public void SetInfos(MainContentsItem mainContentsItem, PopupManager manager, CTPororoPhone pororoPhone)
	{
		this.pororoPhone = pororoPhone;
		this.manager = manager;
		this.mainContentsItem = mainContentsItem;
		SetPopupManager(manager);
        SetBackground(CalnovexConfig.CacheFolder + "popup_b.png");
		SetTexture(buyContents, pororoPhone.ColorImage);
	}

	public override void StartDownload ()
	{

	}


	public void ContentsPurchase()
	{
		manager.ContentsPurchase (mainContentsItem);

		Close ();
	}
}
