/// <summary>
/// Run-time switches; IsDevMode selects the development servers.
/// </summary>
public class Config {
	private static Config inst;

	public static Config Instance {
		get {
			if (inst == null) {
				inst = new Config();
			}
			return inst;
		}
	}

	public bool IsDevMode { get; set; }
}
