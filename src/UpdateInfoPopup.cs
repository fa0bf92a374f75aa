using UnityEngine;
/// <summary>
/// Update notice shown at startup; the ok answer goes to the store and quits the app.
/// </summary>
public class UpdateInfoPopup : CommonPopup {

	private UIPanel panel;
	public UISprite message;
	private IntroManager introManager;
	public GameObject yesButton;

	void Start () {
		panel = GetComponent<UIPanel> ();
	}

	public void Open (IntroManager introManager, UpdateType updateType, string updateMessage) {
		NGUITools.SetActive (gameObject, true);
		panel = GetComponent<UIPanel> ();
		panel.enabled = true;
		this.introManager = introManager;

		if (updateType == UpdateType.Recommnend)
		{
			string globalId = ExternalInterface.Instance.GetGlobalId();
			// SG shares the EN sprites and atlas.
			if(globalId == "SG")
			{
				globalId = "EN";
			}
			// Sprite and atlas names are built from the global id, so each region needs matching
			// assets.
			Util.SetSprite(Resources.Load<UIAtlas>("atlas/intro5"), message, "txt_update_"+globalId);
			Util.SetSprite(Resources.Load<UIAtlas>("atlas/Connection_"+globalId), yesButton.GetComponent<UISprite> (), "bt_ok_3");
		}
		
	}
	
	private void CommonOk() {
		ExternalInterface.Instance.GoMarketLink(AppData.Instance.MarketUrl);
		Application.Quit();
	}

	/// <summary>
	/// Allows the intro to continue.
	/// </summary>
	public void Close () {
		introManager.SetContinue (true);
	}

}
