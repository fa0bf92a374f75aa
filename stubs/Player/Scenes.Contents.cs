// Stand-in for the Main scene's objects for buying, downloading and managing contents.
using UnityEngine;

public static partial class Scenes
{
	static partial void MainContents(GameObject root, AppManager app)
	{
		// The character row prefab keeps its contents list (tweenItem) closed; its more button opens it.
		GameObject item = Engine.Prefab<MainItem>("mainItem");
		MainItem main = item.GetComponent<MainItem>();
		main.tweenItem = Obj("tweenItem", item, false);
		main.plusBtn = Make<UISprite>("plusBtn", item);
		main.plusBtn.gameObject.AddComponent<UIPlayTween>().tweenTarget = main.tweenItem;
		MainManager manager = root.GetComponentInChildren<MainManager>();
		manager.mainItem = main;
		// A content row's progress bar shows only while it downloads.
		GameObject row = Engine.Prefab<MainContentsItem>("mainContentsItem");
		row.GetComponent<MainContentsItem>().progressbar = Make<UISlider>("progressbar", row, false);
		// Its free tag shows only for a free call.
		row.GetComponent<MainContentsItem>().freeTag = Make<UITexture>("freeTag", row, false);
		manager.mainContentsItem = row.GetComponent<MainContentsItem>();
		Obj("DownloadManager", root).AddComponent<DownloadManager>();
	}
}
