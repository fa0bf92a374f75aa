/*
 * Lazily created singleton holding text settings such as store package identifiers, subscription
 * ids and list values used for purchase checks.
 */
using System.Collections.Generic;

public class TxtInfo {
	private static TxtInfo inst = null;
	public static TxtInfo Instance {
		get {
			if (inst == null) {
				inst = new TxtInfo ();
			}
			return inst;
		}
	}

	public string pororotv_market_link = "market://details?id=kr.co.obsavel.pororotv";
	public string pororotv_package = "kr.co.obsavel.pororotv";
	public string pororo_subsId = string.Empty;
	public string mainitemlist_sort = string.Empty;
	public string vod_id_list = string.Empty;
	public string pororo_periodId = string.Empty;
	public string in_app_exception_popup = string.Empty;
	public string vod_release_contents_type = string.Empty;
	public string vod_release_contents_range = string.Empty;
	public List<string> in_app_exception_list = new List<string>();
	/// <summary>
	/// Returns true only when id is contained in in_app_exception_list.
	/// </summary>
	public bool PointPurchaseView (string id) {
		return in_app_exception_list.Contains (id);
	}
	/// <summary>
	/// Exact string equality with the single in_app_exception_popup value, which is empty until
	/// set.
	/// </summary>
	public bool SubsPopupException (string id) {
		return in_app_exception_popup == id;
	}
}
