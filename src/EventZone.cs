/*
 * A coupon-entry screen made of three input fields. When all three are filled, the code joined
 * from them is sent to the coupon API, and the JSON reply is passed to MoreManager.OpenPopup to
 * show the result.
 */
using UnityEngine;

public class EventZone : MoreSub
{
	public UITexture inputBg;
	public UITexture description;
    public UIInput input1;
    public UIInput input2;
    public UIInput input3;
    public UISprite okButton;

	void Awake()
	{
		// The background images load only when LocaleInfo is "KR"; other locales keep whatever the
		// textures already hold.
		if(AppData.Instance.LocaleInfo == "KR")
		{		
			Util.GetCacheImage("bg_event_1.png", delegate(Texture value)
			{
				description.mainTexture = value;
				Util.SetImage(description);
				description.MakePixelPerfect();
			});
		
			Util.GetCacheImage("bg_event_2.png", delegate(Texture value)
			{
				inputBg.mainTexture = value;
				Util.SetImage(inputBg);
				inputBg.MakePixelPerfect();
			});
		}
		
	}
	
	void OnEnable()
    {
        input1.label.text = string.Empty;
        input2.label.text = string.Empty;
        input3.label.text = string.Empty;
    }
	
	void EventCheck()
	{
		string val1 = Util.GetInputText(input1, 4);
        string val2 = Util.GetInputText(input2, 4);
        string val3 = Util.GetInputText(input3, 4);
		
		// The request is sent only when all three parts are non-empty; otherwise the method just
		// logs.
		if(val1 == string.Empty || val2 == string.Empty || val3 == string.Empty)
		{
			Util.Log("Event coupon number check!!");
			return;
		}
		
		string couponId = val1 + val2 + val3;		
		
		HttpInstance.Instance.GetPutHttpContent(
			CalnovexConfig.GetApiCoupon(couponId), 
			string.Empty, 
			false, 
			true, 
			delegate(string value)
			{
				// Replies of "error" or an empty string are dropped without showing any popup.
				if(value == "error" || value == string.Empty)
			    {
			        return;
			    }
			
			EventReward(value, couponId);
		});
	}
	
	public void ClickOn()
    {
		string val1 = Util.GetInputText(input1, 4);
        string val2 = Util.GetInputText(input2, 4);
        string val3 = Util.GetInputText(input3, 4);
				
		// The OK button shows its active sprite only while all three fields hold text.
		okButton.spriteName = (val1 == string.Empty || val2 == string.Empty || val3 == string.Empty) ? "bt_event_ok" : "bt_event_ok_on";        
    }

	void EventReward(string rewardJson, string couponId)
	{
		JSONObject json = new JSONObject(rewardJson);	
		int status = Util.ToIntJSon(json, "status");
		
		switch(status)
		{
		// Status 0 opens the popup with the reply's "type" and "point", and it opens nothing when
		// "type" is missing.
		case 0 :
			string type = Util.ToStringJSon(json, "type");
			int point = Util.ToIntJSon(json, "point");
			if(type != null)
			{
				// popup
				moreManager.OpenPopup(type, couponId, point);
			}
			break;
		
		default :
			// Any other status becomes the popup type with 0 points; status 3, for example, calls
			// OpenPopup("3", couponId, 0).
			moreManager.OpenPopup(status.ToString(), couponId, 0);
			break;
		}		
	}
}
