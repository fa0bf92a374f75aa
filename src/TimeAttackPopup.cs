/*
 * Purchase entry for the time attack list: it links the list back to itself, checks the chosen
 * item, and opens the kids lock popup with the item's Id and a subscription flag.
 */
using System;
using UnityEngine;
public class TimeAttackPopup : MonoBehaviour {

	public TimeAttackList timeAttackList;

	private PopupManager popupManager;

	public void SetAppManager(PopupManager popupManager) {
		this.popupManager = popupManager;
		timeAttackList.SetInfos(this);
	}

	public void SelectTimePurchase(TimeAttackPopupItem timeAttackPopupItem) 
	{
		if (timeAttackPopupItem == null) 
		{
			throw new Exception ("Purchase Item is null!!") ;
		}
		
		string inAppItemId = timeAttackPopupItem.Id;
		
		if(inAppItemId == null || inAppItemId == string.Empty) 
		{
			throw new Exception ("Purchase InAppId is null!! - item idx : " + inAppItemId) ;
		}
		
		// Only a SubsType of exactly "SUBS" marks a subscription.
		PurchaseItem (inAppItemId, timeAttackPopupItem.SubsType == "SUBS");
	}

	private void PurchaseItem (string inAppItemId, bool isSubscribe)
	{
		popupManager.OpenKidsLockPopup (inAppItemId, isSubscribe);
	}
}
