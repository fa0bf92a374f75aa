/// <summary>
/// Main menus. AssetType values are cast to this type, so its numbers follow these.
/// </summary>
public enum MenuType {
	Contacts, Keypad, More, Purchase, Vod
}
