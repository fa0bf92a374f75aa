/*
 * The base for an on/off setting row. PushOnOff flips pushImgOnOff and slides the button between
 * leftX and rightX, and SetSprite picks the matching images. Subclasses supply SetInfos and
 * SetRegistry.
 */
using UnityEngine;

public abstract class CallSetup : MonoBehaviour 
{
	protected bool pushImgOnOff;
	public UISprite onOffSetupImage;
	public UISprite onOffImage;
	public UISprite onOffButton;
	protected abstract void SetRegistry();
	protected float leftX = 101;
	protected float rightX = 175;
	
	protected virtual void PushOnOff()
	{
		pushImgOnOff = !pushImgOnOff;

		onOffButton.transform.localPosition = new Vector3(pushImgOnOff ? rightX : leftX, -46, 0);
		Debug.Log(onOffButton.transform.localPosition);
		
	}

	protected void SetSprite()
	{
		onOffImage.spriteName		= "i_on_off_" + (pushImgOnOff ? "2" : "1");
		onOffSetupImage.spriteName	= "c_body_3_" + (pushImgOnOff ? "on" : "off");
	}	
	
	public abstract void SetInfos(int pushOnOff);
}
