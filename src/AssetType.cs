/// <summary>
/// Kind of animation asset, stored as an int in the call history and read back as a MenuType: a
/// phone call counts as a Contacts call.
/// </summary>
public enum AssetType {
	None = -1,
	PororoPhone = (int)MenuType.Contacts,
	Talk = (int)MenuType.Keypad
}
