/*
 * Uses the same switch pattern as the music option, for a lock setting stored under "pLockOnOff".
 * SetInfos(0) shows the off sprites with the knob at x=145, other values show the on sprites at
 * x=200, both at y=35, and the value is saved. BtnOnClick flips the stored flag, treating an unset
 * key as 0 (off). Unlike the music switch, nothing else is notified.
 */
using UnityEngine;

public class PLockOptionSetup : MonoBehaviour 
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
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), character, "obj_lock_off_2");
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), baloon, "obj_lock_off_1");
		}
		else
		{
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), character, "obj_lock_on_2");
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), baloon, "obj_lock_on_1");
		}
		
		swBtn.transform.localPosition = new Vector3((setNum==0)? LEFT_POSITION_X:RIGHT_POSITION_X,35,0);
		
		PlayerPrefs.SetInt("pLockOnOff", setNum);
		
		int currentPLockFlag = PlayerPrefs.GetInt("pLockOnOff");
	}
	
	public void BtnOnClick()
	{		
		// The default of 0 matches SetupManager's PURCHASE_LOCK_DEFALUT, so an unset key reads as
		// off in both places.
		int currentPLockFlag = PlayerPrefs.GetInt("pLockOnOff", 0);
		
		int flag;
		
		if(currentPLockFlag == 0)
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
		Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, Text, "txt_lock");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), BG, "bt_set_account");
	}
}
