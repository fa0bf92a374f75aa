// Stand-in for the app's two Unity scenes, Intro and Main: the objects a scene file would hold, built
// through the engine stand-in, which fills the remaining serialized fields as a scene would.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Prefab fields: "DeclaringType.field" -> the component the code takes from its clone.</summary>
	static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type> {
		{ "PopupManager.contentsBuyPopup", typeof(ContentsBuyPopup) },
		{ "PopupManager.contentsBuyDualPopup", typeof(PointPurchasePopup) },
		{ "PopupManager.kakaoLinkPopup", typeof(KakaoPopup) },
		{ "PopupManager.shopBanner", typeof(ShopBanner) },
		{ "PopupManager.eventPurchasePopup", typeof(EventPurchasePopup) },
		{ "PopupManager.eventPopup", typeof(EventPopup) },
		{ "PopupManager.introduceLockFreePopup", typeof(IntroduceLockFreePopup) },
		{ "PopupManager.compansationPopup", typeof(CompansationPopup) },
		{ "PopupManager.faqPopup", typeof(FAQPopup) },
		{ "PopupManager.noticePopup", typeof(NoticePopup) },
		{ "PopupManager.timeAttackPopup", typeof(TimeAttackPopup) },
		{ "PopupManager.pororoContentsBuyPopup", typeof(PororoContentsBuyPopup) },
		{ "PopupManager.contentsPackageBuyPopup", typeof(ContentsPackageBuyPopup) },
		{ "PopupManager.pointPurchasePopup", typeof(PointPurchasePopup) },
		{ "PopupManager.reviewInducePopup", typeof(ReviewPopup) },
		{ "PopupManager.networkWarningPopup", typeof(NetworkWarningPopup) },
		{ "PopupManager.subscribeAgreePopup", typeof(SubscribeAgreePopup) },
		{ "PopupManager.subscribeExpirationPopup", typeof(SubscribeExpirationPopup) },
		{ "PopupManager.simpleTipPopup", typeof(SimpleTipPopup) },
		{ "PopupManager.purchaseEventPopup", typeof(PurchaseEventPopup) },
		{ "PopupManager.cancelSubsPopup", typeof(CancelSubsPopup) },
		{ "PopupManager.eventExitPopup", typeof(EventExitPopup) },
		{ "PopupManager.eventZoneWinPopup", typeof(EventZoneWin) },
		{ "PopupManager.eventZoneInfoPopup", typeof(EventZoneInfo) },
		{ "PopupManager.eventInfoCheckPopup", typeof(EventInfoCheckPopup) },
		{ "MainManager.mainPackageItem", typeof(MainPackageItem) },
		{ "AlarmTypeManager.alarmTypeItem", typeof(AlarmTypeItem) },
		{ "AlarmTypeManager.alarmContentsItem", typeof(AlarmContentsItem) },
		{ "ContentsManagement.contentsItem", typeof(ContentsManageList) },
		{ "FAQManager.faqItem", typeof(FAQItem) },
		{ "FAQItem.faqPopup", typeof(FAQPopup) },
		{ "NoticeManager.noticeItem", typeof(NoticeItem) },
		{ "NoticeItem.noticePopup", typeof(NoticePopup) },
		{ "MainPurchasePaymentItemMenu.paymentItem", typeof(PaymentItem) },
		{ "PlayItemGroupManager.itemGroup", typeof(PlayItemGroup) },
		{ "RecommendAppList.recommendItem", typeof(RecommendAppItem) },
	};

	/// <summary>Fields a scene leaves empty.</summary>
	static readonly string[] Unfilled = { "NativeManager.introManager", "NativeManager.appManager" };

	public static void Start(string dataFolder)
	{
		Engine.Reset();
		Engine.DataFolder = dataFolder;
		Engine.Log = new StreamWriter(Path.Combine(dataFolder, "log.txt"), true) { AutoFlush = true };
		foreach (KeyValuePair<string, Type> p in Prefabs) Engine.PrefabFields[p.Key] = p.Value;
		foreach (string f in Unfilled) Engine.UnfilledFields.Add(f);
		Engine.LevelLoader = Load;
		Application.LoadLevelAsync("Intro");
		Engine.Step(0);
	}

	public static void Load(string name)
	{
		if (name == "Intro") Engine.BuildScene(BuildIntro);
		else if (name == "Main") Engine.BuildScene(BuildMain);
	}

	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (!active) go.SetActive(false);
		return go;
	}

	static T Make<T>(string name, GameObject parent, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	static void BuildIntro()
	{
		GameObject root = Obj("UI Root", null);
		root.AddComponent<UIRoot>();
		GameObject introObj = Obj("IntroManager", root);
		IntroManager intro = introObj.AddComponent<IntroManager>();
		introObj.AddComponent<PopupManager>();
		Make<NativeManager>("NativeManager", null).introManager = intro;
		GameObject splash = Obj("Splash", root);
		splash.AddComponent<UISprite>();
		splash.AddComponent<Splash>();
		GameObject text = Obj("IntroText", root);
		text.AddComponent<UISprite>();
		text.AddComponent<IntroText>();
		intro.IntroLoading = Make<LoadingManager>("IntroLoading", root, false).gameObject;
		GameObject update = Obj("UpdateInfoPopup", root, false);
		update.AddComponent<UIPanel>();
		update.AddComponent<UpdateInfoPopup>();
		Make<NetworkWarningPopup>("NetworkWarningPopup", root, false);
	}

	static void BuildMain()
	{
		GameObject root = Obj("UI Root", null);
		root.AddComponent<UIRoot>();
		Obj("Camera", null).AddComponent<Camera>();
		Obj("Models", null);
		// Managers first: their Awake runs before AppManager's, which uses them.
		Make<PopupManager>("PopupManager", root);
		SoundManager sound = Make<SoundManager>("SoundManager", root);
		sound.ringList = new List<AudioClip>();
		foreach (RingType r in Enum.GetValues(typeof(RingType))) sound.ringList.Add(new AudioClip { length = 2 });
		Make<CoinManager>("CoinManager", root);
		GameObject vod = Make<VodIndicator>("VodIndicator", root, false).gameObject;
		GameObject tvBtn = Obj("pororoTVBtn", root);
		tvBtn.AddComponent<Collider>();
		GameObject coinBtn = Obj("coinPurchaseBtn", root);
		coinBtn.AddComponent<Collider>();
		coinBtn.AddComponent<CoinPurchase>();

		ContactsManager contacts = Make<ContactsManager>("ContactsManager", root);
		contacts.subPanels.Add(Make<MainManager>("MainManager", contacts.gameObject));
		contacts.subPanels.Add(Make<RecentManager>("RecentManager", contacts.gameObject, false));
		MoreManager more = Make<MoreManager>("MoreManager", root, false);
		more.subList = new List<MoreSub>();
		AddMore<MoreSubMain>(more, MoreType.Main);
		AddMore<NoticeManager>(more, MoreType.Notice);
		AddMore<FAQManager>(more, MoreType.FAQ);
		AddMore<EventZone>(more, MoreType.EventZone);
		AddMore<AccountManager>(more, MoreType.Account);
		AddMore<SetupManager>(more, MoreType.Setup);
		AddMore<ContentsManagement>(more, MoreType.ContentsManagement);
		AddMore<AlarmSetup>(more, MoreType.AlarmSetup);
		AddMore<AlarmAdd>(more, MoreType.AlarmAdd);
		AddMore<AlarmTypeManager>(more, MoreType.AlarmSelectType);
		AddMore<CallSetupManager>(more, MoreType.AlarmSetup);
		AddMore<CallRepeatManager>(more, MoreType.AlarmAdd);
		List<BasePanelManager> panels = new List<BasePanelManager> {
			Make<MainUIManager>("MainUIManager", root),
			contacts,
			Make<KeypadManager>("KeypadManager", root, false),
			more,
			Make<CalnovexManager>("CalnovexManager", root, false),
			Make<CamManager>("CamManager", root),
			Make<RecommendAppPopup>("RecommendAppPopup", root, false),
		};
		GameObject menu = Obj("MenuManager", root);
		menu.AddComponent<MenuManager>();
		foreach (MenuType m in new[] { MenuType.Contacts, MenuType.Keypad, MenuType.More }) {
			MenuButton b = Make<MenuButton>("Menu" + m, menu);
			b.menuType = m;
		}

		GameObject appObj = Obj("AppManager", root);
		appObj.AddComponent<AudioSource>();
		appObj.AddComponent<ContentsPlayer>();
		AppManager app = appObj.AddComponent<AppManager>();
		app.bgmList = new List<AudioClip> { new AudioClip(), new AudioClip(), new AudioClip() };
		app.baseManagers = panels;
		app.vodIndicator = vod;
		app.pororoTVBtn = tvBtn;
		app.coinPurchaseBtn = coinBtn;
		Make<NativeManager>("NativeManager", null).appManager = app;
		MainCalls(root, app);
		MainContents(root, app);
		MainStore(root, app);
		MainMenus(root, app);
		MainNews(root, app);
	}

	// Each job area adds the scene objects it needs in its own file (Scenes.<Area>.cs).
	static partial void MainCalls(GameObject root, AppManager app);
	static partial void MainContents(GameObject root, AppManager app);
	static partial void MainStore(GameObject root, AppManager app);
	static partial void MainMenus(GameObject root, AppManager app);
	static partial void MainNews(GameObject root, AppManager app);

	static void AddMore<T>(MoreManager more, MoreType type) where T : MoreSub
	{
		T sub = Make<T>(typeof(T).Name, more.gameObject, type == MoreType.Main);
		sub.moreType = type;
		more.subList.Add(sub);
	}
}
