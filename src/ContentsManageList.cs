/*
 * One selectable row in the contents-management list. A click toggles its checked flag and
 * check-mark sprite, and SetContentsInfo stores the item and loads its image as the row
 * background.
 */
using UnityEngine;

public class ContentsManageList : MonoBehaviour
{
	private const string DELETE_ON = "contents_check";
	private const string DELETE_OFF = "contents_check_off";

	public UISprite checkMark;
	public UITexture background;

	ContentsManageInfo contentsInfo;

	bool buttonOn = false;
	
	public bool ButtonOnOff
	{
		get { return buttonOn; }
		set { buttonOn = value; }
	}
	
	void OnEnable()
	{
		checkMark.atlas = AtlasConfig.Instance.AsPurchasePopup;
		// Every enable starts the row unchecked, so a selection does not survive the screen being
		// reopened.
		buttonOn = false;
	}
	
	void OnClick()
	{
		buttonOn = !buttonOn;
		
		SetButtonImage(buttonOn);
	}

	/// <summary>
	/// This only swaps the sprite; code that changes the selection must also set ButtonOnOff, as
	/// ContentsManagement.SelectAll does.
	/// </summary>
	public void SetButtonImage(bool isChecked)
	{
		if(isChecked == true)
		{
			Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, checkMark, DELETE_ON);
		}
		else
		{
			Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, checkMark, DELETE_OFF);
		}
	}
	
	public void SetContentsInfo(ContentsManageInfo contInfo)
	{		
		this.contentsInfo = contInfo;
	    SetBackGround(background, contInfo.Url);
	}
	
	public ContentsManageInfo GetContentsInfo()
	{
		return contentsInfo;
	}
	
	private void SetBackGround(UITexture texture, string url)
	{
		// The texture is applied inside the callback, so the row has no background until the
		// cached image arrives.
		Util.GetCacheImage(url, delegate(Texture value)
		{
			texture.mainTexture = value;
			Util.SetImage(texture);
			texture.MakePixelPerfect();
		});
	}
}
