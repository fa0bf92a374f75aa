/*
 * Drives an on/off switch for background music. SetInfos(0) shows the off sprites and moves the
 * knob to x=145; any other value shows the on sprites at x=200. It then saves the value under
 * "bgmOnOff" and asks AppManager to play music. BtnOnClick flips the saved value, treating an
 * unset key as 1 (on).
 */
using UnityEngine;

public class BGMOptionSetup : MonoBehaviour 
{
	private const float LEFT_POSITION_X = 145.0f;
	private const float RIGHT_POSITION_X = 200.0f;
	
	public UISprite swBtn;
	public UISprite baloon;
	public UISprite character;
	
	public UISprite OnOff;
	public UISprite Text;
	public UISprite BG;
	
	public void SetInfos(int setNum)
	{
		if(setNum == 0)
		{
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), character, "obj_bgm_off_3");
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), baloon, "obj_bgm_off_1");
		}
		else
		{
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), character, "obj_bgm_on_2");
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), baloon, "obj_bgm_on_1");
		}
		
		swBtn.transform.localPosition = new Vector3((setNum==0)? LEFT_POSITION_X:RIGHT_POSITION_X,14,0);
		
		PlayerPrefs.SetInt("bgmOnOff", setNum);
		
		int currentBgmFlag = PlayerPrefs.GetInt("bgmOnOff");
		
		
		// FindObjectOfType returns null when no AppManager is in the scene, so one must exist
		// before SetInfos runs or the next call throws.
		AppManager appManager = GameObject.FindObjectOfType<AppManager>();
		
		appManager.PlayBgm();
	}
	
	public void BtnOnClick()
	{		
		int currentBgmFlag = PlayerPrefs.GetInt("bgmOnOff", 1);
		
		int flag;
		
		if(currentBgmFlag == 0)
		{
			flag = 1;
		}
		else
		{
			flag = 0;
		}
		
		SetInfos(flag);
	}
	
	void OnEnable()
	{
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), swBtn, "bt_on_off");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), OnOff, "bt_on_off_2");
		Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, Text, "txt_bgm");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), BG, "bt_set_account");
	}
}
