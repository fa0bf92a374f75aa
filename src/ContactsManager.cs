/*
 * Panel for the contacts menu that passes app-level events down to its ContactsSubManager panels.
 * It passes purchase, call and popup requests from those panels up to the AppManager.
 * SetAppManager links every sub panel back to this manager and activates the panel; OpenMenu then
 * keeps it visible only for the Contacts menu. An incoming call hides the sub panels, and HangUp
 * restores the visibility each had before.
 */
using UnityEngine;
using System.Collections.Generic;

using pororo;

public class ContactsManager : BasePanelManager {
	public List<ContactsSubManager> subPanels = new List<ContactsSubManager> ();
	
	public override void SetAppManager (AppManager appManager) {
		base.SetAppManager (appManager);
		foreach (ContactsSubManager manager in subPanels) {
			manager.SetContactsManager (this);
		}
		this.gameObject.SetActive (true);
	}
	
	public override void HangUp (MenuType menuType) {
		foreach (ContactsSubManager manager in subPanels) {
			manager.HangUp ();
		}
	}
	
	public override void Refresh () {
		foreach (ContactsSubManager manager in subPanels) {
			manager.Refresh ();
		}
	}
	
	public override void PickUp () {}
	
	public override void PororoCall (CTPororoPhone character) {
		// Each sub panel records whether it was visible and then hides, so HangUp can restore
		// exactly that state.
		foreach (ContactsSubManager manager in subPanels) {
			manager.Call ();
		}
	}

	public override void OpenMenu (MenuType menuType) {
		// Any menu other than Contacts deactivates this panel.
		gameObject.SetActive (menuType == MenuType.Contacts);
	}
	
	public override void ZipEnd (bool isSuccess, string id) {
		foreach (ContactsSubManager manager in subPanels) {
			manager.ZipEnd (id);
		}
	}

	public void Purchase (CTPororoPhone character) {
		appManager.ContentsPurchase (character);
	}

	public void CallPororo (CTPororoPhone character) {
		appManager.CallPororoPhone (character);
	}

	public void OpenPororoContentsBuyPopup(MainContentsItem mainContentsItem, CTPororoPhone pororoPhone){
		appManager.OpenPororoContentsBuyPopup (mainContentsItem, pororoPhone);
	}

	public void OpenContentsPackageBuyPopup(Package package, MainManager mainManager, MainItem mainCategory){
		appManager.OpenContentsPackageBuyPopup (package, mainManager, mainCategory);
	}

	public void ContentsPackagePurchase(MainItem mainCategory, Package pororoPkg){
		appManager.ContentsPackagePurchase (mainCategory, pororoPkg);
	}

	public void OpenPointPurchasePopup () {
		appManager.OpenPointPurchasePopup ();
	}

	public void openReviewInducePopup(CTPororoPhone pororoPhone){

		appManager.OpenReviewInducePopup (pororoPhone);
	}
	public override void NoUseIcloudEnd (string s) {
		foreach (ContactsSubManager manager in subPanels) {
			manager.NoUseIcloudEnd (s);
		}
	}
}
