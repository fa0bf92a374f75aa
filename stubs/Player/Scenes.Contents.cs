// Main scene objects for buying, downloading and managing contents.
using System.Linq;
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
		manager.mainContentsItem = row.GetComponent<MainContentsItem>();
		// The tab buttons are the menu's sprites (ContentsManagement is reached through the More tab).
		MenuManager menu = root.GetComponentInChildren<MenuManager>();
		menu.sprites = menu.GetComponentsInChildren<MenuButton>().Select(b => b.gameObject.AddComponent<UISprite>()).ToArray();
		Obj("DownloadManager", root).AddComponent<DownloadManager>();
	}
}
