/*
 * Tip popup shown before content plays. SetInfos derives a character id from the content id and
 * uses it to pick the premium or the simple tip image. Ok records in PlayerPrefs that the matching
 * tip was seen, hands the content to the popup manager and closes. IsTipShow and IsPremiumTipShow
 * read those flags back and default to not shown.
 */
using UnityEngine;
public class SimpleTipPopup : CommonMessagePopup {
	public const int SIMPLE_TIP_SHOW = 1;
	public const int SIMPLE_TIP_NO_SHOW = 0;

	public const int PREMIUM_TIP_SHOW = 1;
	public const int PREMIUM_TIP_NO_SHOW = 0;

	public const string SIMPLE_TIP_KEY = "simpleTip";
	public const string PREMIUM_TIP_KEY = "premiumTip";
	private CTPororoPhone contents;
	private CTPororoPhone characterInfo;

	public void SetInfos (PopupManager manager, CTPororoPhone contents)
	{
		this.contents = contents;
		SetPopupManager (manager);

		// Cuts off everything from two characters before the last underscore onward; for example
		// "abc12_3" has its last underscore at 5, giving Substring(0, 3) = "abc". An id with no
		// underscore, or with its last underscore before index 2, gives a negative length and
		// throws.
		string selectedContentsID = contents.Id.Substring(0, contents.Id.LastIndexOf('_')-2);

		Debug.Log ("SIMPLEPoPUP : " + selectedContentsID);

		characterInfo = InstanceDB.Instance.GetCharacter (selectedContentsID);

		if (characterInfo.Callpoint == 10) 
		{
			Util.SetWebTexture(message, ImgInfo.Instance.GetChangableCacheImage("cache_txt_premium") );
		} 
		else 
		{
			Util.SetWebTexture(message, ImgInfo.Instance.GetChangableCacheImage("cache_simple_tip") );
		}
		Resources.UnloadUnusedAssets ();
	}

	protected override void CommonOk(){
		ShowTip ();
		manager.CallContents (contents);
		Resources.UnloadUnusedAssets ();
		Close();
	}
	public override void Close () {
		AppData.Instance.IsPlayContents = false;
		Resources.UnloadUnusedAssets ();
		base.Close ();
	}

	/// <summary>
	/// Uses the same Callpoint test as SetInfos, so the flag that is saved matches the image that
	/// was shown.
	/// </summary>
	private void ShowTip(){
		if (characterInfo.Callpoint == 10) {
			PlayerPrefs.SetInt (SimpleTipPopup.PREMIUM_TIP_KEY, SimpleTipPopup.PREMIUM_TIP_SHOW);
		} else {
			PlayerPrefs.SetInt (SimpleTipPopup.SIMPLE_TIP_KEY, SimpleTipPopup.SIMPLE_TIP_SHOW);
		}

		PlayerPrefs.Save ();
	}

	public static bool IsTipShow(){
		return PlayerPrefs.GetInt (SimpleTipPopup.SIMPLE_TIP_KEY, SimpleTipPopup.SIMPLE_TIP_NO_SHOW) == SimpleTipPopup.SIMPLE_TIP_SHOW;
	}

	public static bool IsPremiumTipShow() {
		return PlayerPrefs.GetInt (SimpleTipPopup.PREMIUM_TIP_KEY, SimpleTipPopup.PREMIUM_TIP_NO_SHOW) == SimpleTipPopup.PREMIUM_TIP_SHOW;
	}
	
	void OnEnable () {
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, closeBtn, "bt_close_popup");
		Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, okBtn, "bt_ok_2");
	}
}
