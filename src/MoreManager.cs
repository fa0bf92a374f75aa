/*
 * Identifies the More menu's screens and switches between them. MoreManager gives itself to every
 * MoreSub, and each screen change is recorded with the AppManager and broadcast to every
 * sub-screen, which shows itself only when the type matches its own. Calls and menu changes show
 * or hide the whole panel.
 */
using System.Collections.Generic;
using UnityEngine;

public enum MoreType
{
	None				= -1,
	/// <summary>
	/// This is an alias for AlarmSelectType, so its value is 11.
	/// </summary>
	AlarmType			= AlarmSelectType,
	Main 				= 0,
	AlarmSetup_Notice 	= 1,
	FAQ               	= 2,
	EventZone         	= 3,
	MyInfo            	= 4,
	TalkSetup         	= 5,
	Account           	= 6,
	Setup 			  	= 7,
	ContentsManagement 	= 8,
	AlarmSetup		  	= 9,
	AlarmAdd			= 10,
	AlarmSelectType	  	= 11,
	AlarmList			= 14,
	Notice				= 15,
	AlarmJson			= 16,
	/// <summary>
	/// Max follows AlarmJson, so its value is 17.
	/// </summary>
	Max
}

public class MoreManager : BasePanelManager
{   
	public List<MoreSub> subList;

    public override void SetAppManager (AppManager appManager)
	{
		 base.SetAppManager (appManager);		
		 foreach(MoreSub sub in subList)
		 {
		 	sub.SetManager(this);
		 }
	}
    
	public override void PororoCall(CTPororoPhone character)
	{
		gameObject.SetActive(false);
	}
	
	public override void PickUp()
	{
		
	}
	
	public override void HangUp(MenuType menuType)
	{
		// After a hang-up, the panel is shown again only when the More menu was the active one.
		gameObject.SetActive(menuType == MenuType.More ? true : false);
	}
	
	public override void OpenMenu (MenuType menuType)
	{
		OpenMenu(menuType, MoreType.Main);
	}
	
	public override void OpenMenu (MenuType menuType, MoreType moreType)
	{
		bool isOpen = (menuType == MenuType.More) ? true : false;
		gameObject.SetActive(isOpen);
		if(isOpen)
		{
			OpenMoreSub(moreType);
		}
	}
	
	public void OpenMoreSub(MoreType moreType)
	{
		appManager.AddMoreType(moreType);
		// Every sub-screen is told, so the matching one is activated and all the others are
		// deactivated in one pass.
		foreach(MoreSub sub in subList)
		{
			sub.OpenMoreSub(moreType);
		}
	}
	
	public void OpenPopup(string couponType, string couponId, int point)
	{
		appManager.OpenCouponPopup(couponType, couponId, point);
	}
	
	public void RemoveMoreType(MoreType moreType)
	{
		appManager.RemoveMoreType(moreType);		
	}
	
	public override void LoginSuccessForIOS()
	{
		foreach(MoreSub sub in subList)
		{
			sub.LoginSuccessForIOS();
		}
	}
	
	public void OpenKidsLockSelectionPopup(kidsLockType type)
	{
		appManager.OpenKidsLockSelectionPopup(type, null);
	}
	
	public void OpenKidsLockSelectionPopup (kidsLockType type, AccountManager accountManager)
	{
		appManager.OpenKidsLockSelectionPopup (type, accountManager);
	}
	
	public void PororoTVLogin ()
	{
		appManager.PororoTvlogin ();
	}
}
