/*
 * Review prompt opened by PopupManager.OpenReviewInducePopup. Showing it stores today's date under
 * REVIEW_INDUCE_DATE. OK stores "true" under REVIEW_INDUCE_KEY, sends the review reward request,
 * opens the market link and closes, which stops any later prompts.
 */
using UnityEngine;

public class ReviewPopup : CommonMessagePopup
{
    /// <summary>
    /// PopupManager also reads both keys, so renaming either one changes when the prompt appears.
    /// </summary>
    public const string REVIEW_INDUCE_KEY = "ReviewInduce";
    public const string REVIEW_INDUCE_DATE = "ReviewInduceDate";
    private CTPororoPhone pororophone;

	public UISprite reviewIcon;
	
	void OnEnable() {
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, closeBtn, "bt_close_popup");
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, okBtn, "bt_review");
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, reviewIcon, "obj_review");
	}

    public void SetInfo(PopupManager popupManager, CTPororoPhone pororophone)
    {
        SetPopupManager(popupManager);
        this.pororophone = pororophone;
        SetTextures("popup_b.png", ImgInfo.Instance.review_message);
        
        PlayerPrefs.SetString(REVIEW_INDUCE_DATE, ReviewInduceValue);
        string check = PlayerPrefs.GetString(REVIEW_INDUCE_DATE);
    }

    public override void Close()
    {
        base.Close();
    }

    private static void SetReviewInduce()
    {
        PlayerPrefs.SetString(REVIEW_INDUCE_KEY, "true");
        string check = PlayerPrefs.GetString(REVIEW_INDUCE_KEY);
    }

    private static string GetReviewInduce()
    {
        string check = PlayerPrefs.GetString(REVIEW_INDUCE_KEY, string.Empty);
        return check;
    }

    private static string ReviewInduceValue
    {
        get
        {
            // The yyyyMMdd format gives an eight-digit local date string, which PopupManager
            // compares for equality with its own formatted date.
            string today = System.DateTime.Now.ToString("yyyyMMdd");
            return today;
        }
    }

    protected override void CommonOk()
    {
        // The flag is saved before the reward request and the market link, so the prompt stays
        // suppressed whatever those calls do.
        SetReviewInduce();
        manager.SendRewardServer("PORORO_REVIEW", "0");

        ExternalInterface.Instance.GoMarketLink(string.Empty);

        Close();
    }


}
