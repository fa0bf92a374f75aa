/*
 * Base for contacts sub panels: Call remembers whether the panel was active and hides it, and
 * HangUp restores that remembered state.
 */
using UnityEngine;

using pororo;

public class ContactsSubManager : MonoBehaviour {
	protected ContactsManager contactsManager;
	protected bool isActive = false;
	
	public virtual void SetContactsManager (ContactsManager manager) {
		contactsManager = manager;
	}
	
	/// <summary>
	/// Calling Call twice before HangUp records the already hidden state, so the panel stays hidden
	/// after HangUp.
	/// </summary>
	public void Call () {
		isActive = gameObject.activeSelf;
		gameObject.SetActive (false);
	}
	
	public void HangUp () {
		gameObject.SetActive (isActive);
	}
	
	public virtual void ZipEnd (string id) {}
	public virtual void Refresh () {}
	public virtual void NoUseIcloudEnd (string s) {}
}
