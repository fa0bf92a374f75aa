/*
 * Routes a tap on a single content item to purchase, download or play, based on the item's current
 * status. The phone content given through SetContents is read by the purchase and play paths, so
 * it must be set before Execute reaches them.
 */
using UnityEngine;

public class ContentsController : ItemController
{
    private CTPororoPhone pororoPhone;

    public ContentsController(MainManager mainManager, MainItem mainCategory, MainContentsItem contentsItem)
    {
        this.mainManager = mainManager;
        this.mainCategory = mainCategory;
        this.contentsItem = contentsItem;
    }

    public void SetContents(CTPororoPhone pororoPhone)
    {
        this.pororoPhone = pororoPhone;
    }

	/// <summary>
	/// Any status other than the four handled here is ignored.
	/// </summary>
	public override void Execute()
	{
		Util.Log ("" + contentsItem.status);
        switch (contentsItem.status)
        {
            case ContentsStatus.Purchase:
                OpenPororoContentsBuyPopup();
                break;
            case ContentsStatus.Download:
                contentsItem.DownloadContents();
                break;
            case ContentsStatus.DownloadCancel:
                contentsItem.DownloadContents();
                break;
            case ContentsStatus.Play:
                PlayContents();
                break;
        }
	}

    private void OpenPororoContentsBuyPopup()
    {
        if (pororoPhone.ReviewItem)
        {
            mainManager.OpenReviewInducePopup(pororoPhone);
        }
        else
        {
            mainManager.OpenPororoContentsBuyPopup(contentsItem, pororoPhone);
        }
    }

    private void PlayContents()
    {
        // A Play status alone is not enough: if the content is not present, it is downloaded
        // instead of played.
        if (!contentsItem.Exist())
        {
            contentsItem.DownloadContents();
        }
        else
        {
            mainManager.PlayPororoPhone(pororoPhone);
        }
    }
}
