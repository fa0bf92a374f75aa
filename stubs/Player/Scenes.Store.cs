// Stand-in for the Main scene's store prefabs: the purchase popups with their tabs and tab pages, the kids lock with
// its three balls, and the rows those pages clone.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void MainStore(GameObject root, AppManager app)
	{
		PopupManager popups = root.GetComponentInChildren<PopupManager>();
		popups.mainPurchasePopup = StorePopup("mainPurchasePopup");
		popups.mainNaverPurchasePopup = StorePopup("mainNaverPurchasePopup");
		KidslockManager kidsLock = Engine.Prefab<KidslockManager>("kidsLockPopup").GetComponent<KidslockManager>();
		List<KidslockBall> balls = new List<KidslockBall>();
		// The lock colours its balls by place: blue, red, yellow.
		foreach (KidslockBallType t in new[] { KidslockBallType.Blue, KidslockBallType.Red, KidslockBallType.Yellow }) {
			KidslockBall ball = Make<KidslockBall>("ball" + t, kidsLock.gameObject);
			ball.gameObject.AddComponent<UISprite>();
			ball.ballType = t;
			balls.Add(ball);
		}
		kidsLock.balls = balls.ToArray();
		popups.kidsLockPopup = kidsLock.gameObject;
	}

	static GameObject StorePopup(string name)
	{
		GameObject popup = Engine.Prefab<MainPurchasePopup>(name);
		popup.AddComponent<AudioSource>();
		MainPurchasePopup main = popup.GetComponent<MainPurchasePopup>();
		MainPurchaseTapManager tabs = Make<MainPurchaseTapManager>("tabManager", popup);
		main.tabManager = tabs;
		main.subList = new List<MainPurchaseSubMenu>();
		tabs.mpTapItem = new List<MainPurchaseTapItem>();
		foreach (MainPurchaseType t in new[] { MainPurchaseType.Point, MainPurchaseType.Period, MainPurchaseType.Payment, MainPurchaseType.Restore }) {
			MainPurchaseTapItem tab = Make<MainPurchaseTapItem>("tab" + t, tabs.gameObject);
			tab.gameObject.AddComponent<UISprite>();
			tab.mainPurchaseType = t;
			tabs.mpTapItem.Add(tab);
		}
		// The restore tab is the button the tab manager shows in CN only.
		tabs.restore = tabs.mpTapItem[3].GetComponent<UISprite>();

		MainPurchasePointItemMenu point = StoreMenu<MainPurchasePointItemMenu>(main, MainPurchaseType.Point, "POINT");
		point.pointItem = Row<MainPurchasePointItem>("pointItem");
		MainPurchasFreePassMenu period = StoreMenu<MainPurchasFreePassMenu>(main, MainPurchaseType.Period, "PERIOD");
		period.freePassGrid = Make<UIGrid>("freePassGrid", period.gameObject);
		period.freePassGrid.gameObject.AddComponent<UIPanel>();
		period.freepassItem = Row<MainPurchaseFreePassItem>("freepassItem");
		period.freepassBigItem = Row<MainPurchaseFreePassItem>("freepassBigItem");
		period.freepassNaverItem = Row<MainPurchaseFreePassItem>("freepassNaverItem");
		// The stop-subscription button sits in the pass list, hidden until a T market period shows it.
		period.cancelSubs = Make<CancelSubsItem>("cancelSubs", period.freePassGrid.gameObject, false).gameObject;
		period.cancelSubs.AddComponent<UITexture>();
		period.cancelSubs.AddComponent<UIButtonColor>();
		MainPurchasePaymentItemMenu payment = StoreMenu<MainPurchasePaymentItemMenu>(main, MainPurchaseType.Payment, "");
		payment.grid = Make<UIGrid>("grid", payment.gameObject).gameObject;
		MainPurchaseRestoreItemMenu restore = StoreMenu<MainPurchaseRestoreItemMenu>(main, MainPurchaseType.Restore, "");
		restore.restoreBtn = Make<UITexture>("restoreBtn", restore.gameObject);
		restore.restoreBtn.gameObject.AddComponent<UIButtonColor>();
		return popup;
	}

	// Tab pages start hidden; the popup shows the chosen one.
	static T StoreMenu<T>(MainPurchasePopup main, MainPurchaseType type, string uiKey) where T : MainPurchaseSubMenu
	{
		T menu = Make<T>(typeof(T).Name, main.gameObject, false);
		menu.mainPurchaseType = type;
		menu.uiKey = uiKey;
		main.subList.Add(menu);
		return menu;
	}

	// A product row prefab: its image is a button that takes its colour.
	static GameObject Row<T>(string name) where T : Component
	{
		GameObject row = Engine.Prefab<T>(name);
		row.AddComponent<UIButtonColor>();
		return row;
	}
}
