/*
 * Keeps a capped list of history lines mirrored in history.txt under the root folder, reached
 * through a lazily created singleton. MakeHistoryList appends the file's lines to the list,
 * AddHistory extends or rewrites the file, and GetHistory parses one line into numbered items.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class HistoryManager
{
	private const int HISTORY_MAX_COUNT = 11;

	private List<string> historyList;
	private string path;

	private static HistoryManager inst;
	public static HistoryManager Instance {
		get {
			if (inst == null) {
				inst = new HistoryManager();
			}
			return inst;
		}
	}

	public HistoryManager() {
		this.historyList	= new List<string>();
		this.path = CalnovexConfig.RootFolder + "history.txt";
	}

	private void MakeHistoryList() {
		using (StreamReader sr = new StreamReader(path)) {
			string s				= string.Empty;
			while((s = sr.ReadLine()) != null) {
				historyList.Add (s);
			}
		}
	}

	private void AddHistory(string history) {
		Debug.Log (path);
		historyList.Add (history);
		// The count is checked after adding, so with 10 entries the eleventh is added, the oldest
		// is dropped and the file is rewritten with the remaining 10.
		if (historyList.Count < HISTORY_MAX_COUNT) {
			using( StreamWriter sw = new StreamWriter(path, true)) {
				sw.WriteLine( history );
			}
		} else {
			historyList.RemoveAt (0);
			using (StreamWriter sw = new StreamWriter (path)) {
				foreach (string h in historyList) {
					sw.WriteLine (h);
				}
			}
		}
	}

	public Dictionary<int,AniItemInfo> GetHistory(int idx) {
		if (historyList.Count <= idx) {
			throw new System.Exception (idx + " : out of index history!");
		}
		Dictionary<int, AniItemInfo> historyInfo = new Dictionary<int, AniItemInfo>();
		int i = 0;
		// Items are separated by '#', and each item is name^type with the type as an integer;
		// parsing stops at the first empty item, so a trailing '#' is allowed, and keys run from
		// 0.
		foreach (string s in historyList[idx].Split('#')) {
			if(s == null || s.Length == 0) {
				break;
			}
			string[] infos = s.Split('^');
			AniItemInfo aniInfo = new AniItemInfo (infos[0], (AssetType)int.Parse (infos[1]));
			historyInfo.Add (i, aniInfo);
			i++;
		}
		return historyInfo;
	}
		
	public int GetHistoryCount() {
		return this.historyList.Count;
	}
}
