/*
 * Fills the buy area of a purchase popup for one of three cases: a single contents item, a free
 * pass or a package. It routes the buy action back to the owning BaseBuyPopup. The SetContents
 * overload that ran decides the purchase path. A free pass opens the purchase menu, a package
 * checks Coin, and contents checks ReserveCoin before reserving the item and asking the parent to
 * download. Download progress is tracked through the DownloadInfo kept in downInfo.
 */
using UnityEngine;

public class BuyPanel : MonoBehaviour {


    public UILabel point;
    public UISprite downloadBtn;
    public GameObject buy;
    public GameObject status;
    public GameObject restore;
    public UISlider progress;
    public UILabel progressInfo;
    public UISprite priceBg;

    private BaseBuyPopup parent;
    private Contents contents;
    private bool isFreepass;
    private Package package;
    private DownloadInfo downInfo;

    public void SetContents(BaseBuyPopup parent, Contents contents) {
        this.parent = parent;
        this.contents = contents;

        Util.Log(contents.ToString());

        // A price of 0 shows the restore area instead of buy, and the button sprite chosen depends
        // on whether the contents reports an update.
        if (contents.Price == 0) {
            restore.SetActive(true);
            buy.SetActive(false);
            downloadBtn.spriteName = contents.IsUpdate() ? "bt_cah_up" : "bt_restore";
        }
        else {
            buy.SetActive(true);
            point.text = contents.Price.ToString();
        }

    }

    /// <summary>
    /// Free-pass overload: the price label is hidden, the price background switches to the ticket
    /// sprite, and isFreepass makes Purchase open the purchase menu.
    /// </summary>
    public void SetContents(BaseBuyPopup parent) {
        this.parent = parent;
        isFreepass = true;

        priceBg.spriteName = "bt_buy_ticket";
        buy.SetActive(true);
        Util.SetActive(point, false);
    }

    /// <summary>
    /// Package overload: a non-null package is what sends Purchase to PackagePurchase.
    /// </summary>
    public void SetContents(BaseBuyPopup parent, Package package) {
        this.parent = parent;
        this.package = package;

        isFreepass = false;

        buy.SetActive(true);
        point.text = package.Price.ToString();
    }

    private void Purchase() {
        
        // The free-pass flag is checked before package, so a panel set up as a free pass never
        // reaches either coin check.
        if (isFreepass) {
            parent.OpenPurchaseMenu();
            return;
        }

        if (package != null) {
            PackagePurchase();
            return;
        }

        ContentsPurchase();
    }

    private void PackagePurchase() {

        // With fewer coins than the package price, the purchase popup opens; for example, Coin 40
        // and Price 50 opens it.
        if (AppData.Instance.Coin < package.Price) {
            OpenPurchasePopup();
            return;
        }
    }

    private void ContentsPurchase() {

        // This path compares ReserveCoin, not Coin. With enough coin, for example ReserveCoin 100
        // and Price 80, the contents is reserved before the parent starts the download.
        if (AppData.Instance.ReserveCoin < contents.Price) {
            OpenPurchasePopup();
            return;
        }

        AppData.Instance.AddReserveContents(contents);
        parent.StartDownload();
    }

	private void OpenPurchasePopup() {
        parent.OpenPurchasePopup();
	}

    /// <summary>
    /// Swaps the buy and restore areas for the status area that holds the progress bar and its
    /// label.
    /// </summary>
    private void StartDownload() {
        
        buy.SetActive(false);
        restore.SetActive(false);
        status.SetActive(true);

        // Kept in downInfo, which IsDownloading and CancelDownload refer to.
        downInfo = contents.GetDownloadInfo(progress, progressInfo);
        DownloadManager.Instance.AddDownloadInfo(downInfo);
    }

    /// <summary>
    /// Both this and CancelDownload pass downInfo, which only StartDownload assigns, so before a
    /// download starts they hand null to DownloadManager.
    /// </summary>
    public bool IsDownloading() {
        return DownloadManager.Instance.IsDownloading(downInfo);
    }

    public void CancelDownload() {
        DownloadManager.Instance.CancelDownload(downInfo);
    }


    private void Close() {
        parent.Close();
    }
}
