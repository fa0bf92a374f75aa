using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Calls charged while offline, kept one row a line in the data folder until AppManager
/// resends them. A row is "call,subType,id,time%NL" with the time as yyyyMMddHHmmssfff.
/// </summary>
public class OfflineManager {
	private const string CALL_HISTORY = "callhistory";

	public static void AddCallHistory(string subType, string id, DateTime time) {
		SetCallHistory(Util.ReadTextInfos(CALL_HISTORY) + "call," + subType + "," + id + "," + time.ToString("yyyyMMddHHmmssfff") + "%NL\n");
	}

	public static List<string> GetCallHistoryList() {
		return new List<string>(Util.ReadTextInfos(CALL_HISTORY).Split('\n'));
	}

	/// <summary>
	/// An empty string clears the store.
	/// </summary>
	public static void SetCallHistory(string history) {
		Util.WriteTextInfos(CALL_HISTORY, history);
	}

	/// <summary>
	/// Writes back the rows still to send; rows already sent are null.
	/// </summary>
	public static void SetCallHistory(List<string> historyList) {
		StringBuilder sb = new StringBuilder();
		foreach (string row in historyList) {
			if (!string.IsNullOrEmpty(row)) {
				sb.Append(row).Append('\n');
			}
		}
		SetCallHistory(sb.ToString());
	}
}
