/*
 * Handles a package tile. Execute chooses between cancelling, downloading everything or buying,
 * based on the category's download state and whether the package is owned. SetStatusPackage paints
 * the tile and sets the item's button status from the same facts. SetPackage must be called before
 * either method, since both read the package.
 */
using UnityEngine;

public class PackageController : ItemController
{
    private Package package;
    private UITexture background;
	public PackageController(MainManager mainManager, MainItem mainCategory, MainContentsItem contentsItem)
	{
		this.mainManager = mainManager;
		this.mainCategory = mainCategory;
		this.contentsItem = contentsItem;
	}

    public void SetPackage(Package package)
    {
        this.package = package;
    }

    public override void Execute()
    {
        if (contentsItem.status == ContentsStatus.Play)
        {
            return;
        }

        // A tap during a download cancels all package downloads and puts the item back to the
        // download status, so repeated taps switch between starting and cancelling.
        if (mainCategory.IsDownloading())
        {
            AllDownloadCancel();
            contentsItem.SetStatusDownload();
        }
        else if (mainCategory.IsAllContentsExist())
        {
            contentsItem.DisableTagAndExButton();
        }
        else
        {
            // Access is free for owned packages, for a price of zero or less, and during an active
            // period service; only then is everything downloaded without a buy popup.
            if (package.Purchased || package.Price <= 0 || AppData.Instance.IsPeriodService)
            {
                AllDownloadContents();
                contentsItem.SetStatusDownloadCancel();
            }
            else
            {
                OpenPororoPackageBuyPopup();
            }
        }
    }

    private void AllDownloadContents()
    {
        mainCategory.Download(package);
    }

    private void AllDownloadCancel()
    {
        mainCategory.DownloadCancel(package);
    }

    private void OpenPororoPackageBuyPopup()
    {
        mainManager.OpenContentsPackcageBuyPopup(package, mainCategory);
    }

    public void SetStatusPackage(UITexture bg)
    {
        // The first texture passed in is kept; later calls repaint that same texture and ignore
        // the argument.
        if (background == null)
        {
            background = bg;
        }     
        background.color = new Color(1, 1, 1, background.alpha);

        // Here the price must equal zero exactly; for any other unowned package outside the period
        // service, the item status is left unchanged and the tile stays full white.
        if (package.Purchased || package.Price == 0 || AppData.Instance.IsPeriodService)
        {
            if (!mainCategory.IsAllContentsExist())
            {
                if (mainCategory.IsDownloading())
                {
                    contentsItem.SetStatusDownloadCancel();
                }
                else
                {
                    contentsItem.SetStatusAllDownload();
                }
            }
            else
            {
                background.color = new Color(0.5f, 0.5f, 0.5f, background.alpha);
                contentsItem.DisableTagAndExButton();
            }
        }
    }
}
