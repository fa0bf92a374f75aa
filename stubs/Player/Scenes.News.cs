// Stand-in for the Main scene's objects for notices, FAQ, coupons, the gift jar, promo popups and recommended apps.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void MainNews(GameObject root, AppManager app)
	{
		// The gift jar prefab fades its own panel out when it closes.
		PopupManager popups = root.GetComponentInChildren<PopupManager>();
		popups.giftJarPopup = Engine.Prefab<GitfJarPopup>("giftJarPopup");
		popups.giftJarPopup.AddComponent<UIPanel>();

		// The recommended-app panel: a reward row with a collider, five category tabs and the app list.
		RecommendAppPopup recommend = root.GetComponentsInChildren<RecommendAppPopup>(true)[0];
		recommend.kakaoReward = Make<PointRewardItem>("kakaoReward", recommend.gameObject);
		recommend.kakaoReward.gameObject.AddComponent<Collider>();
		recommend.recAppMenu = Make<RecommendAppMenu>("recAppMenu", recommend.gameObject);
		recommend.recAppMenu.menuList = new List<UISprite>();
		foreach (string tab in new[] { "OpenPointReward", "OpenEducation", "OpenTale", "OpenPlay", "OpenAnimation" })
			recommend.recAppMenu.menuList.Add(Make<UISprite>(tab, recommend.recAppMenu.gameObject));
		RecommendAppList list = Make<RecommendAppList>("recommendAppList", recommend.recAppMenu.gameObject);
		list.gameObject.AddComponent<UIDraggablePanel>();
		list.grid = Make<UIGrid>("grid", list.gameObject).gameObject;
		recommend.recAppMenu.recommendAppList = list.gameObject;

		// The main screen's free point banner opens that panel.
		MainUIManager main = root.GetComponentInChildren<MainUIManager>();
		main.freePointCharge = Make<FreePointCharge>("freePointCharge", main.gameObject);
		main.freePointCharge.recommendApp = recommend.gameObject;
	}
}
