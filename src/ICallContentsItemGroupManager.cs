using System.Collections.Generic;

public interface ICallContentsItemGroupManager {
	void SetItems(string key);
	void SetItemList(PlaySubMenu subMenu, Dictionary<string, List<Contents>> dic);
	void DownloadCancel();
	void SetPlaySelectMode(bool isSelectMode);
}
