/*
 * Tab item carrying a ContactsType that ContactsTabManager reads to choose which list to show.
 */
using UnityEngine;

using pororo;

public class ContactsItem : TabItem {
	public ContactsType contactsType;
}
