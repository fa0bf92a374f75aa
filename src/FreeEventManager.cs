using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Free-point and free-call events sent with the app info and after each call:
/// "freePointReward": {"code": reward code, "point": coins} and
/// "freeCallTime": [{"id": contents id, "time": free minutes}].
/// </summary>
public class FreeEventManager {
	private const string RG_FREE_POINT = "freePoint+";

	private static FreeEventManager inst;

	public static FreeEventManager Instance {
		get {
			if (inst == null) {
				inst = new FreeEventManager();
			}
			return inst;
		}
	}

	private Dictionary<string, int> freeCalls = new Dictionary<string, int>();

	public string FreePointCode { get; private set; }
	public int FreePoint { get; private set; }

	private FreeEventManager() {
		FreePointCode = string.Empty;
	}

	public void SetFreePoint(JSONObject json) {
		FreePointCode = Util.ToStringJSon(json, "code");
		FreePoint = Util.ToIntJSon(json, "point");
	}

	/// <summary>
	/// Contents left out of a new list lose their free time at the next SetFreeTimeContents.
	/// </summary>
	public void SetFreeCalls(JSONObject json) {
		foreach (string id in new List<string>(freeCalls.Keys)) {
			freeCalls[id] = 0;
		}
		if (json == null || json.list == null) {
			return;
		}
		foreach (JSONObject item in json.list) {
			freeCalls[Util.ToStringJSon(item, "id")] = Util.ToIntJSon(item, "time");
		}
	}

	/// <summary>
	/// A free point code not yet rewarded on this device.
	/// </summary>
	public bool IsOpenFreePointPopup() {
		return FreePointCode != string.Empty && PlayerPrefs.GetInt(RG_FREE_POINT + FreePointCode, 0) == 0;
	}

	public void RewardFreePoint() {
		PlayerPrefs.SetInt(RG_FREE_POINT + FreePointCode, 1);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Gives each listed contents its free minutes and lets its list row show the free tag.
	/// </summary>
	public void SetFreeTimeContents() {
		foreach (KeyValuePair<string, int> pair in freeCalls) {
			Contents contents = InstanceDB.Instance.GetPhoneContents(pair.Key);
			if (contents != null) {
				contents.FreeTime = pair.Value;
				contents.SetFreeTime();
			}
		}
	}
}
