/*
 * Click handler for the coin purchase button: warns and stops during a download, does nothing
 * while AppManager.UnuseMenu is set, otherwise opens the main purchase popup.
 */
using UnityEngine;

/**
 * 뽀로로 폰 코인 구매 버튼
 * 
 */
public class CoinPurchase : MonoBehaviour
{
    public AppManager appManager;
    public PopupManager popupManager;
	public UISprite kidsLock;
    private bool threeSecond = false;

    void OnClick()
    {
        if (DownloadManager.Instance.IsDownloading())
        {
            ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.DOWNLOAD_WARNING);
            return;
        }

		if (AppManager.UnuseMenu)
			return;
		
		popupManager.OpenMainPurchasePopup();
    }
}
