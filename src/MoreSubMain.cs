/*
 * The main More menu. On enable it draws the version number as digit sprites and, once the Alarm
 * atlas has loaded, skins the menu buttons. Button handlers switch MoreManager to the FAQ, Notice,
 * EventZone, ContentsManagement, AlarmSetup, Account or Setup screens. ShowNotice covers the
 * screen with the wall object while a native notice view is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreSubMain : MoreSub 
{
	private const string MORE_NOTICE = "NOTICE";
	private const string MORE_FAQ = "FAQ";
	public UISprite frontVersion;
	public UISprite middleVersion;
	public UISprite endVersion;
	public UISprite versionBackground;
	public UILabel market;
	public List<UISprite> moreMenuSprites;
	
	public UISprite moreBtFaq;
	public UISprite moreBtNotice;
	public UISprite moreBtContentsManage;
	public UISprite moreBtReceiveSetup;
	public UISprite moreBtRecommendApp;
	public UISprite moreBtLoginLogout;
	public UISprite moreBtEventZone;
	
	public GameObject wall;

	private RewardType reward;
	void OnEnable()
	{
		SetVersion();
		StartCoroutine(SetImage());
	}
	
	private void OpenFaq()
	{
		moreManager.OpenMoreSub(MoreType.FAQ);
	}

	private void OpenNotice()
	{
		moreManager.OpenMoreSub(MoreType.Notice);
	}
	
	private void ShowNotice(string noticeType)
	{
		HttpInstance.Instance.CheckNet(
			delegate(bool value)
			{
				if(value)
				{
					// The wall blocks input behind the native notice view.
					wall.SetActive(true);
					
					string url = string.Empty;
					// The base address is chosen by Config.Instance.IsDevMode, and the notice API
					// path is appended to it.
					url = Config.Instance.IsDevMode == true ? "http://dev.example:7003" : "http://svc.example:7003";
			        ExternalInterface.Instance.ShowNotice(url + CalnovexConfig.GetApiNotice(noticeType));	
					
					// In the editor, the wall closes by itself after 2 seconds; on a device, it
					// stays up until the public WallOff() is called.
					if(Application.isEditor)
					{
						StartCoroutine(WallOff(2.0f));
					}
				}
				else
				{
				}
			}
		);
	}
	
	private IEnumerator WallOff(float delay)
	{
		yield return new WaitForSeconds(delay);
		WallOff();
	}
	
	public void WallOff()
	{
		wall.SetActive(false);
		Util.Log("wall... close..");
	}
	
	private void OpenEventZone()
	{
        moreManager.OpenMoreSub(MoreType.EventZone);
	}

    private void OpenContentsManagement()
    {
        moreManager.OpenMoreSub(MoreType.ContentsManagement);
    }

    private void OpenAlarmSetup()
    {
        moreManager.OpenMoreSub(MoreType.AlarmSetup);
    }

    private void OpenRecommendApp()
    {
    }

    private void OpenLoginLogout()
    {
        moreManager.OpenMoreSub(MoreType.Account);
    }

    private void OpenSetup()
    {
        moreManager.OpenMoreSub(MoreType.Setup);
    }
	
	private void Select(GameObject go)
	{
		// The tapped object must carry a PointReward component; reward types without a case do
		// nothing.
		reward = go.GetComponent<PointReward>().reward;
		
		switch(reward)
		{
		case RewardType.Twitter:
			TwitterSend();
			break;
		
		case RewardType.Facebook:
			FacebookSend();
			break;
		
		case RewardType.PORORO_REVIEW:
			GoReview();
			break;
		
		case RewardType.Kakaotalk:
			GoKakaotalk();
			break;
		}
	}
	
	public void FacebookSend()
	{
	}
	
	public void TwitterSend()
	{
	}
	
	private void GoReview()
	{
	}
	
	private void GoKakaotalk()
	{
	}
	
	private void Reward()
	{
	}
	
	private void SetVersion()
	{
		// The market label is placed at a fixed spot beside the version digits.
		market.text = "_" + ExternalInterface.Instance.GetMarket();
		market.transform.localPosition = new Vector3(250.0f, -352.0f, 0.0f);
		
		// The version must have at least three numeric parts separated by dots; "1.2.3" selects
		// num_ver_1, num_ver_2 and num_ver_3.
		string[] versionSplit = CalnovexConfig.Version.Split('.');
		
		for(int i = 0; i < 3; i++)
		{
			SetVersionImage(i, int.Parse(versionSplit[i]));
		}		
	}
	
	private void SetVersionImage(int versionIndex, int spriteIndex)
	{
		// Each digit gets its own sprite and a fixed x position (110, 160 or 210), which keeps
		// them 50 units apart.
		if(versionIndex == 0)
		{
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), frontVersion, "num_ver_" + spriteIndex);
			frontVersion.transform.localPosition = new Vector3(110.0f, -350.0f, 0.0f);
		}
		else if(versionIndex == 1)
		{
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), middleVersion, "num_ver_" + spriteIndex);
			middleVersion.transform.localPosition = new Vector3(160.0f, -350.0f, 0.0f);
		}
		else if(versionIndex == 2)
		{
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), endVersion, "num_ver_" + spriteIndex);
			endVersion.transform.localPosition = new Vector3(210.0f, -350.0f, 0.0f);
		}
	}
	
	private void SetMenu()
	{
		// Buttons are matched by their current sprite name: "bt_alarm" is hidden, and
		// "bt_settings" and "bt_account" are moved.
		for(int i =0; i < moreMenuSprites.Count; i++)
		{
			string name = moreMenuSprites[i].spriteName;
									
			if(name == "bt_alarm")
			{
				NGUITools.SetActive(moreMenuSprites[i].gameObject, false);					
			}
			else if(name == "bt_settings")
			{
				moreMenuSprites[i].transform.localPosition = new Vector3(-148.0f, 12.0f, 0.0f);
			} 
			else if(name == "bt_account")
			{
				moreMenuSprites[i].transform.localPosition = new Vector3(-140.0f, -200.0f, 0.0f);
			}
		}
	}
	
	/// <summary>
	/// Waits frame by frame until the Alarm atlas has loaded before setting the version background
	/// and the button sprites.
	/// </summary>
	private IEnumerator SetImage()
	{
		while(AtlasConfig.Instance.AsAlarm == null)
		{
			yield return null;
		}
		
        Util.SetSprite(AtlasConfig.Instance.AsAlarm, versionBackground, "bg_ver_0");
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, moreBtFaq, "bt_faq");
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, moreBtNotice, "bt_info");
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, moreBtContentsManage, "bt_set_con");
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, moreBtReceiveSetup, "bt_alarm");
		Util.SetSprite(AtlasConfig.Instance.AsAlarm, moreBtRecommendApp, "bt_settings");
		
		// Outside the "KR" locale, both the account button and the event zone button are hidden.
		bool useAccount = AppData.Instance.LocaleInfo == "KR";
		if(useAccount)
		{
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), moreBtLoginLogout, "bt_account");
		}
		else
		{
			moreBtLoginLogout.gameObject.SetActive(false);
			moreBtEventZone.gameObject.SetActive(false);
		}
	}
}
