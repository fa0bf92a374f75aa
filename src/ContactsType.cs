namespace pororo {
	public enum ContactsType {
		Contacts
	}
}
