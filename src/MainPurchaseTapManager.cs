/*
 * Drives the tab bar of the purchase popup. SetInfos stores the popup and links every tab item
 * back to this manager. Select, reached from Start or from a tab, refreshes the tab sprites and
 * the header texts, then tells the popup to show the chosen menu. SetInfos has to run before
 * Start, because Select calls into the stored popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainPurchaseTapManager : MonoBehaviour
{
	private MainPurchasePopup mainPopup;

	// TOP TXT
	public List<MainPurchaseTapItem> mpTapItem;
	public UITexture TopText;
	public UITexture InfinitInfo;
	public UITexture UserInfo;
	public UISprite background;
	public UISprite freepass;
	public UISprite point;
	public UISprite purchaseInfo;
	public UISprite restore;
	public UILabel UserLabel;
	/// <summary>
	/// This field initializer reads the atlas singleton when the component is constructed, which is
	/// before OnEnable or Start run.
	/// </summary>
	private UIAtlas exAtlas = AtlasConfig.Instance.AsPurchasePopup;

	void OnEnable()
	{
		Util.SetSprite(exAtlas, background, "bg_shop_tab");
	}

	public void SetInfos (MainPurchasePopup mainPopup)
	{
		this.mainPopup = mainPopup;

		foreach (MainPurchaseTapItem mptItem in mpTapItem) {
			mptItem.SetInfos (this);
		}
	}

	/// <summary>
	/// Point is the tab selected first.
	/// </summary>
	void Start ()
	{
		Select(MainPurchaseType.Point);
	}
	
	public void Select (MainPurchaseType purchaseType)
	{
		SetTopText (purchaseType);  
		mainPopup.SetPurchaseMenu (purchaseType);
	}
	
	public void Close ()
	{
		mainPopup.Close ();
	}

	private void SetTopText(MainPurchaseType purchaseType) {
		// Each tab sets the sprite of the button for its own type. Only the tab whose type matches
		// the selection keeps its UISprite enabled, which marks it as the active tab.
		foreach (MainPurchaseTapItem mptItem in mpTapItem) {

			if(mptItem.mainPurchaseType == MainPurchaseType.Period) {
				Util.SetSprite(exAtlas, freepass, "bt_re_tab_2");
			} else if(mptItem.mainPurchaseType == MainPurchaseType.Payment) {
				Util.SetSprite(exAtlas, purchaseInfo, "bt_re_tab_3");
			} else if(mptItem.mainPurchaseType == MainPurchaseType.Point) {
				Util.SetSprite(exAtlas, point, "bt_re_tab_1");
			}

			mptItem.GetComponent<UISprite>().enabled = (mptItem.mainPurchaseType == purchaseType);
		}

		// All header parts are hidden first, so only the parts for the selected type reappear
		// below.
		NGUITools.SetActive(InfinitInfo.gameObject, false);
		NGUITools.SetActive(TopText.gameObject, false);
		NGUITools.SetActive(UserInfo.gameObject, false);
		NGUITools.SetActive(UserLabel.gameObject, false);
        
        string globalID = ExternalInterface.Instance.GetGlobalId();
        // The restore button is hidden unless the global id is "CN", and nothing in this method
        // shows it again.
        if (globalID != "CN")
        {
            NGUITools.SetActive(restore.gameObject, false);
        }
		// The three tab buttons sit on one row, left, center and right, 235 units apart.
		point.transform.localPosition = new Vector3 (-235f, 317f, -1);
		freepass.transform.localPosition = new Vector3(0, 317f, -1f);
		purchaseInfo.transform.localPosition = new Vector3(235f, 317f, -1f);

		if (MainPurchaseType.Period == purchaseType) {
			NGUITools.SetActive(InfinitInfo.gameObject, true);
		} else if(MainPurchaseType.Payment == purchaseType) {
			// The payment tab shows the device id in the user label. On the Apple market the label
			// is drawn at half scale at a fixed position.
			Util.SetTexture(UserInfo, "shop_top_txt_4.png");
			NGUITools.SetActive(UserInfo.gameObject, true);
			NGUITools.SetActive(UserLabel.gameObject, true);
			UserLabel.text = CalnovexConfig.DeviceId;

			if(Util.IsAppleMarket()) {
				UserLabel.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				UserLabel.transform.localPosition = new Vector3(-270f, 438f, 0f);
			}

		} else if(MainPurchaseType.Point == purchaseType) {
			Util.SetTexture(TopText, "shop_top_txt_1.png");
			NGUITools.SetActive(TopText.gameObject, true);
		} else if(MainPurchaseType.Restore == purchaseType) {
			// Restore shows TopText without assigning a texture, so TopText keeps the image it was
			// last given.
			NGUITools.SetActive(TopText.gameObject, true);

		}
	}
}
