/*
 * Tab toggle that switches between the friend list and the recent list by the ContactsType of the
 * selected tab item; SetRecentCall makes the next enable open the recent tab once.
 */
using UnityEngine;

using pororo;

public class ContactsTabManager : Toggle {
	private UISprite defMenu;
	public GameObject friendList;
	public GameObject recent;	

	private bool isRecentCall = false;

	public void SetDefault () {
		if (defMenu == null) {
			defMenu = sprites[0];
		}
		Select (defMenu);
	}
	
	/// <summary>
	/// Picks sprites[1] only if SetRecentCall ran since the last enable, then clears the flag, so
	/// the following enable opens sprites[0] again.
	/// </summary>
	private void OnEnable () {
		if (!isRecentCall) {
			Select (sprites[0]);
		} else {
			Select (sprites[1]);
		}
		isRecentCall = false;
	}

	public void SetRecentCall () {
		isRecentCall = true;
	}
	
	public void SetContactsManager (ContactsManager manager) {}
	
	public override void Select (MonoBehaviour m) {
		base.Select (m);
		
		// Every selectable item must carry a ContactsItem; without one, item is null and reading
		// contactsType throws.
		ContactsItem item = m.GetComponent<ContactsItem>();
		if (item.contactsType == ContactsType.Contacts) {
			ActiveContactMenu (true);
		} else {
			ActiveContactMenu (false);
		}
	}
	
	private void ActiveContactMenu (bool activeFriend) {
		friendList.SetActive (activeFriend);
		recent.SetActive (!activeFriend);
	}
	
	public void Call () {
		gameObject.SetActive (false);
	}

	public void HangUp () {
		gameObject.SetActive (true);
	}
}
