/*
 * Purchase sub-menu page that is shown only when its own purchase type is the one being opened. It
 * loads the restore button image through the image cache and forwards button presses to the
 * platform restore call.
 */
using UnityEngine;

public class MainPurchaseRestoreItemMenu : MainPurchaseSubMenu
{
	public UITexture restoreBtn;

	public override void OpenSubMenu (MainPurchaseType mainPurchaseType, JSONObject json)
	{
		isActive = (this.mainPurchaseType == mainPurchaseType);

		gameObject.SetActive (isActive);

		if (!isActive)
			return;

		Debug.Log (ImgInfo.Instance.restore_button);
		SetTexture (restoreBtn, ImgInfo.Instance.restore_button);
	}

	public void Restore ()
	{
		ExternalInterface.Instance.Restore ();
	}

	private void SetTexture (UITexture texture, string imagePath)
	{
		// The button starts transparent. The cache callback later assigns the texture and sets the
		// button's default color to opaque white.
		texture.alpha = 0;

		Util.GetCacheImage (imagePath, (value) => {
			texture.mainTexture = value;
			Util.SetImage (texture);
			texture.MakePixelPerfect();
			texture.GetComponent<UIButtonColor>().defaultColor = new Color(1,1,1,1);
		});
	}
}
