/// <summary>
/// The atlases InstanceDB takes from the downloaded asset bundle.
/// </summary>
public class AtlasConfig {
	private static AtlasConfig inst;

	public static AtlasConfig Instance {
		get {
			if (inst == null) {
				inst = new AtlasConfig();
			}
			return inst;
		}
	}

	public UIAtlas AsAlarm { get; set; }
	public UIAtlas AsCommonPopup { get; set; }
	public UIAtlas AsPurchasePopup { get; set; }
}
