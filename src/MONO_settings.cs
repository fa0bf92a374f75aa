/*
 * Runs the purchase screen, the kids-lock popup that guards its actions, and the recommended-app
 * popup. PurchaseManager fetches the product list once and caches the JSON. It passes every tab
 * change to each PurchaseSubMenu, which shows itself only for its own type and loads its item
 * images. A buy button sends the item id back to PurchaseManager, which opens the lock popup.
 * KidslockManager picks a random colour, and holding the matching KidslockBall for three seconds
 * runs the stored action and closes the popup. RecommendAppMenu switches between a reward list and
 * category app lists, which RecommendAppList builds from reused rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds a subscription and its menu so that a press can cancel it. SetInfos must run before
/// CancelSubscription, because CancelSubscription uses both stored references.
/// </summary>
public class CancelSubsItem : MonoBehaviour
{
	private MainPurchasFreePassMenu mainPurchaseFreePassMenu;

	private MainPurchaseItem mainPurchaseItem;

	public UITexture texture;

	public void SetInfos(MainPurchasFreePassMenu mainPurchaseFreePassMenu, MainPurchaseItem mainPurchaseItem)
	{
		Debug.Log("CANCELSUBSITEM");
		this.mainPurchaseFreePassMenu = mainPurchaseFreePassMenu;
		this.mainPurchaseItem = mainPurchaseItem;
		NGUITools.SetActive(base.gameObject, true);
		Util.GetCacheImage(CalnovexConfig.CacheFolder + "purchase_stop.png", delegate(Texture value)
		{
			// If the widget already has a dynamic material, its current texture is destroyed
			// before the new one replaces it, so repeated SetInfos calls do not keep earlier
			// textures in memory.
			if (this.texture.hasDynamicMaterial)
			{
				NGUITools.Destroy(this.texture.mainTexture);
			}
			this.texture.mainTexture = value;
			Util.SetImage(this.texture);
			this.texture.MakePixelPerfect();
			Util.SetActive(this.texture, true);
			this.texture.alpha = 1f;
			// The button's default colour is set to the texture's colour, so the button returns to
			// the image's own tint after hover or press.
			GetComponent<UIButtonColor>().defaultColor = this.texture.color;
		});
	}

	public void CancelSubscription()
	{
		this.mainPurchaseFreePassMenu.CancelSubscription(this.mainPurchaseItem);
	}
}
public class FreePassInfo : MonoBehaviour
{
	public UISprite useMark;

	public UILabel freePassDate;

	public UISprite untilMark;

	/// <summary>
	/// An empty date means no free pass. The star shows "star_off", and the date label and the
	/// until mark are hidden. Any other value turns the star on and shows the formatted date.
	/// </summary>
	public void SetInfos(string freeDate)
	{
		bool hasFreePass = freeDate != string.Empty;
		Util.SetActive(this.freePassDate, hasFreePass);
		Util.SetActive(this.untilMark, hasFreePass);
		if (freeDate == string.Empty)
		{
			useMark.spriteName = "star_off";
		}
		else
		{
			useMark.spriteName = "star_on_1";
			freePassDate.text = Util.ToDateString(freeDate);
		}
	}
}
/// <summary>
/// A coloured ball in the lock popup. Holding the right one for about three seconds runs the action
/// chosen by SetType.
/// </summary>
public class KidslockBall : MonoBehaviour
{
	private const string KIDS_LOCK_LOGIN = "login";

	private const string KIDS_LOCK_LOGOUT = "logout";

	private const string KIDS_LOCK_PURCHASE = "purchase";

	private const string KIDS_LOCK_REGIST = "regist";
	private const string KIDS_LOCK_OPEN_APP = "openapp";

	public KidslockBallType ballType;

	private KidslockManager manager;

	private AccountManager accountmanager;

	private string locktype = string.Empty;

	public void SetManager(KidslockManager manager)
	{
		this.manager = manager;
	}

	/// <summary>
	/// Maps the lock type to the string that PressBall switches on. Any unlisted value falls back
	/// to "purchase".
	/// </summary>
	public void SetType(kidsLockType type)
	{
		switch (type)
		{
		case kidsLockType.login:
			this.locktype = "login";
			break;
		case kidsLockType.logout:
			this.locktype = "logout";
			break;
		case kidsLockType.purchase:
			this.locktype = "purchase";
			break;
		case kidsLockType.regist:
			this.locktype = "regist";
			break;
		case kidsLockType.openapp:
			this.locktype = "openapp";
			break;
		default:
			this.locktype = "purchase";
			break;
		}
	}

	/// <summary>
	/// The coroutine is started and stopped by name because StopCoroutine with a string only stops
	/// coroutines started with that same string. Releasing early hides the counter and cancels the
	/// pending action.
	/// </summary>
	public void OnPress(bool b)
	{
		if (b)
		{
			StartCoroutine("PressBall");
		}
		else
		{
			manager.SetCount(0);
			StopCoroutine("PressBall");
		}
	}

	/// <summary>
	/// A wrong colour ends at once and leaves the counter alone. On the right colour the counter
	/// shows 1, 2 and 3 at one-second steps, and the action runs after a third second, so the press
	/// must last about three seconds.
	/// </summary>
	private IEnumerator PressBall()
	{
		if (!manager.Unlock(ballType))
		{
			yield break;
		}
		manager.SetCount(1);
		yield return new WaitForSeconds(1f);
		manager.SetCount(2);
		yield return new WaitForSeconds(1f);
		manager.SetCount(3);
		yield return new WaitForSeconds(1f);
		Debug.Log(locktype);
		switch (locktype)
		{
		case "purchase":
			manager.Purchase();
			break;
		case "login":
			manager.OpenLogIn();
			break;
		case "logout":
			manager.OpenLogOut();
			break;
		case "regist":
			manager.OpenRegist();
			break;
		case "openapp":
			manager.OpenApp();
			break;
		}
	}

	public void SetAccountManager(AccountManager accountManager)
	{
		accountmanager = accountManager;
	}
}
/// <summary>
/// Builds the lock popup. Start picks the answer, and SetType or SetPurchaseKey supplies what the
/// correct ball does. Every action method ends in Close, so one success removes the popup.
/// </summary>
public class KidslockManager : MonoBehaviour
{
	public UISprite closeBtn;

	public UISprite lockCount;

	public UISprite question;

	public UITexture background;

	public KidslockBall[] balls;

	private KidslockBallType answer;

	public PopupManager popupManager;

	private string purKey;

	private bool isSubscribe;

	public bool isPurchase;

	private void OnEnable()
	{
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Main"), closeBtn, "bt_bt_shop_close");
		// Only the first three balls get sprites: index 0 blue, 1 red, 2 yellow. Any further ball
		// keeps its own sprite.
		for (int i = 0; i < balls.Length; i++)
		{
			switch (i)
			{
			case 0:
				Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, this.balls[i].GetComponent<UISprite>(), "bt_blue");
				break;
			case 1:
				Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, this.balls[i].GetComponent<UISprite>(), "bt_red");
				break;
			case 2:
				Util.SetSprite(AtlasConfig.Instance.AsCommonPopup, this.balls[i].GetComponent<UISprite>(), "bt_yellow");
				break;
			}
		}
		// The background stays transparent here while the cached image loads; Util.SetImage raises
		// its alpha in the load callback.
		background.alpha = 0f;
		Util.GetCacheImage("file:///" + CalnovexConfig.CacheFolder + "pop_kids_lock.png", delegate(Texture value)
		{
			background.mainTexture = value;
			Util.SetImage(background);
			background.MakePixelPerfect();
		});
	}

	private void Start()
	{
		// Random.Range with int bounds excludes the upper bound, so the answer is the enum value
		// cast from 0, 1 or 2.
		answer = (KidslockBallType)UnityEngine.Random.Range(0, 3);
		SetQuestion();
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i].SetManager(this);
		}
	}

	private void SetQuestion()
	{
		UIAtlas questionAtlas;
		// When the locale is "EN", the question sprites come from a different atlas.
		if (AppData.Instance.LocaleInfo == "EN")
		{
			questionAtlas = AtlasConfig.Instance.AsPurchasePopup;
		}
		else
		{
			questionAtlas = AtlasConfig.Instance.AsCommonPopup;
		}
		Debug.Log("SetQuestion : " + KidslockBallType.Red + answer);
		switch (answer)
		{
		case KidslockBallType.Red:
			Util.SetSprite(questionAtlas, question, "q_red");
			break;
		case KidslockBallType.Yellow:
			Util.SetSprite(questionAtlas, question, "q_yellow");
			break;
		case KidslockBallType.Blue:
			Util.SetSprite(questionAtlas, question, "q_blue");
			break;
		}
	}

	/// <summary>
	/// Zero hides the counter. Any other count picks the sprite by its number, so a count of 2
	/// shows "lock_count_2".
	/// </summary>
	public void SetCount(int count)
	{
		if (count == 0)
		{
			lockCount.gameObject.SetActive(false);
			return;
		}
		lockCount.gameObject.SetActive(true);
		lockCount.atlas = AtlasConfig.Instance.AsCommonPopup;
		lockCount.spriteName = "lock_count_" + count;
	}

	public bool Unlock(KidslockBallType ballType)
	{
		return answer == ballType;
	}

	/// <summary>
	/// Turns the product id into the key that Purchase passes to the purchase call, and marks a
	/// purchase as pending. Purchase clears that flag.
	/// </summary>
	public void SetPurchaseKey(string purchaseId, bool isSubscribe, PopupManager popupManager)
	{
		purKey = MainPurchasePopup.GetPurchaseValues(purchaseId, isSubscribe);
		this.popupManager = popupManager;
		this.isSubscribe = isSubscribe;
		isPurchase = true;
	}

	public void Purchase()
	{
		Debug.Log("popup purchase" + purKey);
		ExternalInterface.Instance.Purchase(purKey);
		isPurchase = false;
		Close();
	}

	public void OpenApp()
	{
		AppData instance = AppData.Instance;
		instance.RecommendAppMarketLink = "market://details?id=kr.co.obsavel.pororotv";
		instance.RecommendAppPackage = "kr.co.obsavel.pororotv";
		ExternalInterface.Instance.OpenApp(instance.GetRecommendApp());
		Close();
	}

	public void OpenLogOut()
	{
		ExternalInterface.Instance.LogOut();
		ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.YOU_PORORO_LOGOUT);
		Close();
	}

	public void OpenLogIn()
	{
		ExternalInterface.Instance.LoadLogin();
		Close();
	}

	public void OpenRegist()
	{
		ExternalInterface.Instance.RegistPororoTV();
		Close();
	}

	/// <summary>
	/// Registers the popup with the popup manager and gives every ball the same action. The balls
	/// are wired to this manager here as well as in Start.
	/// </summary>
	public void SetType(kidsLockType type, PopupManager popupManager)
	{
		this.popupManager = popupManager;
		popupManager.AddPopup(gameObject);
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i].SetType(type);
		}
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i].SetManager(this);
		}
	}

	/// <summary>
	/// Decrements the open-popup count, removes the popup from the manager and destroys this
	/// object. It then asks Unity to unload assets that nothing references any more.
	/// </summary>
	private void Close()
	{
		popupManager.OpenedPopupCount--;
		popupManager.RemovePopup(gameObject);
		UnityEngine.Object.DestroyObject(gameObject);
		Resources.UnloadUnusedAssets();
	}

	public void SetAccountManager(AccountManager accountManager)
	{
		for (int i = 0; i < balls.Length; i++)
		{
			balls[i].SetAccountManager(accountManager);
		}
	}
}
/// <summary>
/// One row of the purchase history list.
/// </summary>
public class PaymentItem : MonoBehaviour
{
	public UILabel title;

	public UITexture purchaseType;

	public UITexture purchaseBg;

	public UILabel date;

	/// <summary>
	/// Shared by the rows and alternates on each call, so each row takes the other striped row
	/// background than the row before; the first call picks 2.
	/// </summary>
	protected static int i = 1;

	/// <summary>
	/// Reads the "type", "title" and "purchaseDate" fields. A type of "PERIOD" gets the ticket
	/// icon; any other type gets the coin icon.
	/// </summary>
	public void SetInfos(JSONObject json)
	{
		SetInfos(Util.ToStringJSon(json, "type"), Util.ToStringJSon(json, "title"), Util.ToStringJSon(json, "purchaseDate"));
	}

	private void SetInfos(string type, string title, string date)
	{
		string icon;
		switch (type)
		{
		case "PERIOD":
			icon = "ticket";
			break;
		default:
			icon = "coin";
			break;
		}
		SetPaymentTexture(purchaseType, "shop_list_" + icon + ".png");
		if (i == 2)
		{
			i = 1;
		}
		else
		{
			i = 2;
		}
		SetPaymentTexture(purchaseBg, "shop_list_" + i + "_full.png");
		SetLabel(this.title, title);
		SetLabel(this.date, date);
	}

	private void SetLabel(UILabel label, string text)
	{
		label.text = text;
	}

	/// <summary>
	/// Loads the named file from the cache folder. The texture is enabled only in the callback, so
	/// it keeps its current state until the image arrives.
	/// </summary>
	private void SetPaymentTexture(UITexture texture, string fileName)
	{
		Util.GetCacheImage("file:///" + CalnovexConfig.CacheFolder + fileName, delegate(Texture value)
		{
			texture.enabled = true;
			texture.mainTexture = value;
			Util.SetImage(texture);
			texture.MakePixelPerfect();
		});
	}
}
/// <summary>
/// Shows the device id and a purchase history that is fetched again each time the menu is enabled.
/// </summary>
public class PaymentItemMenu : PurchaseSubMenu
{
	public UILabel deviceId;

	public GameObject paymentItem;

	public GameObject grid;

	private void Start()
	{
		deviceId.text = CalnovexConfig.DeviceId;
	}

	private void OnEnable()
	{
		// An "error" reply or an empty reply leaves the list unchanged. Otherwise the old rows are
		// dropped, each entry in the JSON array becomes one row, and the grid is laid out on its
		// next update, once the old rows are gone.
		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiPurchase(), false, delegate(string value)
		{
			if (value == "error" || value == string.Empty)
			{
				return;
			}
			JSONObject json = new JSONObject(value);
			for (int i = 0; i < grid.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(grid.transform.GetChild(i).gameObject);
			}
			foreach (JSONObject item in json.list)
			{
				GameObject row = NGUITools.AddChild(grid, paymentItem);
				row.GetComponent<PaymentItem>().SetInfos(item);
			}
			grid.GetComponent<UIGrid>().repositionNow = true;
		});
	}

	/// <summary>
	/// Unlike the base version, this override loads no items from the product JSON; only its
	/// visibility and background follow the selected tab.
	/// </summary>
	public override void OpenSubMenu(PurchaseType purchaseType, JSONObject json)
	{
		isActive = this.purchaseType == purchaseType;
		base.gameObject.SetActive(isActive);
		if (isActive)
		{
			background.spriteName = backgroundName;
		}
	}
}
public class PurchaseFreePassMenu : PurchaseSubMenu
{
}
/// <summary>
/// Connects the purchase tab bar and the sub menus to the app manager, and keeps the product list
/// between visits.
/// </summary>
public class PurchaseManager : BasePanelManager
{
	public FreePassInfo freePassInfo;

	public PurchaseTabManager tabManager;

	public List<PurchaseSubMenu> subList;

	private JSONObject json;

	/// <summary>
	/// The tab manager and every sub menu receive this manager here, so this must run before a tab
	/// is selected or an item is bought.
	/// </summary>
	public override void SetAppManager(AppManager appManager)
	{
		base.SetAppManager(appManager);
		tabManager.SetInfos(this);
		SetPurchaseManager();
	}

	/// <summary>
	/// The call, pick-up and hang-up events do nothing on this panel.
	/// </summary>
	public override void PororoCall(CTPororoPhone character)
	{
	}

	public override void PickUp()
	{
	}

	public override void HangUp(MenuType menuType)
	{
	}

	/// <summary>
	/// The panel is active only while the purchase menu is the selected menu type.
	/// </summary>
	public override void OpenMenu(MenuType menuType)
	{
		gameObject.SetActive(menuType == MenuType.Purchase);
	}

	/// <summary>
	/// Later enables reuse the cached JSON and open the Period tab. The first enable fetches the
	/// products and opens the Point tab. A failed or empty reply leaves the cache null, so the sub
	/// menus show no items and the next enable fetches again.
	/// </summary>
	private void OnEnable()
	{
		if (json != null)
		{
			SetPurchaseMenu(PurchaseType.Period, json);
			return;
		}
		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiInAppProduct(), false, delegate(string value)
		{
			if (value == "error" || value == string.Empty)
			{
			}
			else
			{
				json = new JSONObject(value);
			}
			SetPurchaseMenu(PurchaseType.Point, json);
		});
	}

	public void SetPurchaseMenu(PurchaseTabItem tabItem)
	{
		SetPurchaseMenu(tabItem.purchaseType, json);
	}

	private void SetPurchaseMenu(PurchaseTabItem tabItem, JSONObject json)
	{
		SetPurchaseMenu(tabItem.purchaseType, json);
	}

	/// <summary>
	/// Every sub menu receives the change, so the matching one shows itself and all the others
	/// hide.
	/// </summary>
	private void SetPurchaseMenu(PurchaseType purchaseType, JSONObject json)
	{
		foreach (PurchaseSubMenu sub in subList)
		{
			sub.OpenSubMenu(purchaseType, json);
		}
	}

	private void SetPurchaseManager()
	{
		foreach (PurchaseSubMenu sub in subList)
		{
			sub.SetPurchaseManager(this);
		}
	}

	private void Back()
	{
		appManager.PrevMenuSelect();
	}

	/// <summary>
	/// Opens the lock popup for the product and leaves the purchase menu. The purchase itself
	/// starts only once the popup is solved.
	/// </summary>
	public void PurchaseItem(string id, bool isSubscribe)
	{
		appManager.OpenKidsLockPopup(id, isSubscribe);
		Back();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
/// <summary>
/// One tab of the purchase screen. Its items are read once from the product JSON, in order, and its
/// buttons buy by index into that list.
/// </summary>
public class PurchaseSubMenu : MonoBehaviour
{
	public PurchaseType purchaseType;

	public UISprite background;

	public string backgroundName;

	public string uiKey;

	public List<UITexture> textureList;

	protected bool isActive;

	protected bool dataloadSuccess;

	private PurchaseManager purchaseManager;

	protected List<PurchaseItem> itemList = new List<PurchaseItem>();

	public void SetPurchaseManager(PurchaseManager purchaseManager)
	{
		this.purchaseManager = purchaseManager;
	}

	public virtual void OpenSubMenu(PurchaseType purchaseType, JSONObject json)
	{
		isActive = (this.purchaseType == purchaseType);
		base.gameObject.SetActive(isActive);
		if (isActive)
		{
			background.spriteName = backgroundName;
			// dataloadSuccess is set once a matching item is found, so later opens skip reloading.
			// A JSON with no matching entries leaves it false, and the next open scans again.
			if (!dataloadSuccess && json != null)
			{
				int idx = 0;
				foreach (JSONObject item in json.list)
				{
					// Only entries whose "type" equals uiKey belong to this tab; each item's image
					// goes to the texture slot of its place, and an item past the slots shows none.
					if (uiKey == Util.ToStringJSon(item, "type"))
					{
						itemList.Add(new PurchaseItem(item));
						// The slot is copied into a new local for each item, so each image
						// callback keeps its own index rather than the final value of idx.
						int slot = idx++;
						Util.GetCacheImage(Util.ToStringJSon(item, "image"), delegate(Texture value)
						{
							if (slot >= textureList.Count)
							{
								return;
							}
							UITexture texture = textureList[slot];
							if (texture.hasDynamicMaterial)
							{
								NGUITools.Destroy(texture.mainTexture);
							}
							texture.mainTexture = value;
							Util.SetImage(texture);
							texture.MakePixelPerfect();
							Util.SetActive(texture, true);
						});
						dataloadSuccess = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// The index follows the order in which items were added, so the first matching JSON entry is
	/// index 0. A subscription type of "SUBS" makes the purchase a subscription.
	/// </summary>
	private void Purchase(int idx)
	{
		PurchaseItem purchaseItem = itemList[idx];
		if (purchaseItem == null)
		{
			throw new Exception("Purchase Item is null!! - item idx : " + idx);
		}
		string id = purchaseItem.Id;
		if (id == null || id == string.Empty)
		{
			throw new Exception("Purchase InAppId is null!! - item idx : " + idx);
		}
		Util.Log(purchaseItem.ToString());
		purchaseManager.PurchaseItem(id, purchaseItem.SubsType == "SUBS");
	}

	/// <summary>
	/// The four buttons map to item indexes 0 to 3.
	/// </summary>
	private void PurchaseMenu1()
	{
		Purchase(0);
	}

	private void PurchaseMenu2()
	{
		Purchase(1);
	}

	private void PurchaseMenu3()
	{
		Purchase(2);
	}

	private void PurchaseMenu4()
	{
		Purchase(3);
	}
}
public class PurchaseTabItem : TabItem
{
	public PurchaseType purchaseType;
}
/// <summary>
/// Tab bar that passes each selected tab's purchase type to the purchase manager.
/// </summary>
public class PurchaseTabManager : Toggle
{
	private PurchaseManager manager;

	public void SetInfos(PurchaseManager manager)
	{
		this.manager = manager;
	}

	private void OnEnable()
	{
		// On enable it selects the second tab sprite, which also opens that tab's sub menu through
		// Select.
		if (sprites.Length > 0)
		{
			Select(sprites[1]);
		}
	}

	public override void Select(MonoBehaviour m)
	{
		base.Select(m);
		// SetInfos must have run first, because the selected tab goes straight to the stored
		// manager.
		manager.SetPurchaseMenu(m.GetComponent<PurchaseTabItem>());
	}
}
/// <summary>
/// A reward button whose state follows the reward flags in AppData.
/// </summary>
public class PointRewardItem : MonoBehaviour
{
	public UISprite rewardTag;

	public PointRewardType rewardType;

	private RecommendAppPopup recommendManager;

	private void Start()
	{
	}

	private void Refresh()
	{
		SetRecommendMenu();
	}

	private void OnEnable()
	{
		SetRecommendMenu();
	}

	/// <summary>
	/// Only the last case opens a popup, through the manager set by SetRecommendManager. The other
	/// reward types do nothing here.
	/// </summary>
	private void Execute()
	{
		switch (rewardType)
		{
		case PointRewardType.Review:
			break;
		case PointRewardType.Facebook:
			break;
		case PointRewardType.Twitter:
			break;
		case PointRewardType.Kakaotalk:
			recommendManager.OpenKakaoPopup();
			break;
		}
	}

	/// <summary>
	/// An inactive object is skipped. The collider stays on only while the reward flag is true.
	/// When the flag is false the button cannot be pressed, and the tag switches to the reward
	/// sprite one frame later.
	/// </summary>
	private void SetRecommendMenu()
	{
		if (base.gameObject.activeSelf)
		{
			bool useReward = GetUseReward();
			GetComponent<Collider>().enabled = useReward;
			if (!useReward)
			{
				StartCoroutine(RewardSuccess());
			}
		}
	}

	private IEnumerator RewardSuccess()
	{
		yield return null;
		rewardTag.spriteName = "tag_reward";
	}

	private bool GetUseReward()
	{
		switch (rewardType)
		{
		case PointRewardType.Review:
			return AppData.Instance.UseRecommendReview;
		case PointRewardType.Facebook:
			return AppData.Instance.UseRecommendFacebook;
		case PointRewardType.Twitter:
			return AppData.Instance.UseRecommendTwitter;
		case PointRewardType.Kakaotalk:
			return AppData.Instance.UseRecommendKakao;
		default:
			return false;
		}
	}

	public void SetRecommendManager(RecommendAppPopup recommendManager)
	{
		this.recommendManager = recommendManager;
	}
}
/// <summary>
/// One recommended-app row, showing its points and a download or play button.
/// </summary>
public class RecommendAppItem : MonoBehaviour
{
	public UITexture icon;

	public UISprite background;

	public UILabel appName;

	public UILabel point;

	public UISprite pointBg;

	public UISprite appLink;

	private RAItem itemInfo;

	private RecommendAppPopup rewardManager;

	/// <summary>
	/// On resume, this checks whether this row's app was the last one sent to the store and is now
	/// installed. If so, the reward is sent, the row is marked closed and installed, and the marker
	/// is cleared. If the app is still missing, the marker stays so the next resume checks again.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if (!pauseStatus && InstanceDB.Instance.tmp_reward_recommend == itemInfo.Id)
		{
			Debug.Log(itemInfo.Id);
			if (!ExternalInterface.Instance.IsInstalledApp(itemInfo.StoreAppId))
			{
			}
			else
			{
				Debug.Log(itemInfo.StoreAppId);
				rewardManager.SendRewardServer("RECOMMEND_APP", itemInfo.Id);
				itemInfo.IsClosed = true;
				itemInfo.IsInstalled = true;
				InstanceDB.Instance.tmp_reward_recommend = string.Empty;
				SetPointInfo();
			}
		}
	}

	public void SetInfos(RecommendAppPopup rewardManager, RAItem itemInfo)
	{
		this.rewardManager = rewardManager;
		this.itemInfo = itemInfo;
		Util.GetCacheImage(itemInfo.Image, delegate(Texture value)
		{
			icon.mainTexture = value;
			Util.SetImage(icon);
			icon.MakePixelPerfect();
		});
		appName.text = itemInfo.Name;
		appName.transform.localScale = new Vector3(1f, 1.2f, 1f);
		SetPointInfo();
	}

	private void SetPointInfo()
	{
		if (!itemInfo.IsClosed)
		{
			point.text = itemInfo.Point.ToString();
			point.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
			pointBg.spriteName = "check_reward_1";
		}
		else
		{
			point.enabled = false;
			pointBg.spriteName = "check_reward_2";
		}
		if (itemInfo.IsInstalled)
		{
			appLink.spriteName = "bt_re_play";
		}
		else
		{
			appLink.spriteName = "bt_re_down";
		}
	}

	/// <summary>
	/// The index is zero-padded, so 3 gives "RA_03". Even indexes take the first striped background
	/// and odd indexes the second.
	/// </summary>
	public void SetName(int idx)
	{
		base.gameObject.name = "RA_" + idx.ToString("00");
		background.spriteName = ((idx % 2 == 0) ? "recommend_list_1" : "recommend_list_2");
	}

	public string GetId()
	{
		return itemInfo.Id;
	}

	/// <summary>
	/// Before the store link opens, the app id is saved as the pending reward so OnApplicationPause
	/// can credit it on return. An installed app is launched instead.
	/// </summary>
	private void GoAppLink()
	{
		if (!itemInfo.IsInstalled)
		{
			InstanceDB.Instance.tmp_reward_recommend = itemInfo.Id;
			ExternalInterface.Instance.GoMarketLink(itemInfo.Link);
		}
		else
		{
			ExternalInterface.Instance.ExecuteApp(itemInfo.StoreAppId);
		}
	}
}
/// <summary>
/// Fills the grid with the rows for one category, reusing rows that already exist.
/// </summary>
public class RecommendAppList : MonoBehaviour
{
	public GameObject recommendItem;

	public GameObject grid;

	public void SetList(RecommendAppPopup rewardManager, int category)
	{
		StartCoroutine(DelayedSetList(rewardManager, category));
	}

	/// <summary>
	/// Existing rows are shown if their id is in the category list and hidden otherwise; ids with
	/// no row yet stay in nonexistentList. For the list [a, b, c] and rows a and x, row a shows, x
	/// hides, and rows for b and c are created one frame later. Active rows are then renamed by
	/// their list position, so the stripes follow list order.
	/// </summary>
	private IEnumerator DelayedSetList(RecommendAppPopup rewardManager, int category)
	{
		List<string> appList = InstanceDB.Instance.GetRAItemList(category);
		List<string> nonexistentList = new List<string>();
		nonexistentList.AddRange(appList);
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			RecommendAppItem raAppItem = grid.transform.GetChild(i).GetComponent<RecommendAppItem>();
			if (appList.Contains(raAppItem.GetId()))
			{
				raAppItem.gameObject.SetActive(true);
				nonexistentList.Remove(raAppItem.GetId());
			}
			else
			{
				raAppItem.gameObject.SetActive(false);
			}
		}
		yield return null;
		for (int i = 0; i < nonexistentList.Count; i++)
		{
			GameObject child = NGUITools.AddChild(grid, recommendItem);
			child.transform.localPosition = new Vector3(0f, 0f, -2f);
			child.GetComponent<RecommendAppItem>().SetInfos(rewardManager, InstanceDB.Instance.GetRAItemInfo(nonexistentList[i]));
		}
		for (int i = 0; i < grid.transform.childCount; i++)
		{
			RecommendAppItem raAppItem = grid.transform.GetChild(i).GetComponent<RecommendAppItem>();
			if (raAppItem.gameObject.activeSelf)
			{
				raAppItem.SetName(appList.IndexOf(raAppItem.GetId()));
			}
		}
		// The grid is laid out and the drag panel reset only after all rows exist and are named.
		grid.GetComponent<UIGrid>().Reposition();
		GetComponent<UIDraggablePanel>().ResetPosition();
	}
}
/// <summary>
/// Switches between the point reward list and four app categories. Index 0 is the reward list;
/// indexes 1 to 4 are passed on as the category.
/// </summary>
public class RecommendAppMenu : MonoBehaviour
{
	public List<UISprite> menuList;

	public GameObject pointRewardList;

	public GameObject recommendAppList;

	public UISprite topImage;

	private RecommendAppPopup rewardManager;

	private void Start()
	{
		OpenPointReward();
	}

	private void OnEnable()
	{
		OpenPointReward();
	}

	private void OpenPointReward()
	{
		SetMenu(0);
	}

	private void OpenEducation()
	{
		SetMenu(1);
	}

	private void OpenTale()
	{
		SetMenu(2);
	}

	private void OpenPlay()
	{
		SetMenu(3);
	}

	private void OpenAnimation()
	{
		SetMenu(4);
	}

	public void SetRecommendAppPopup(RecommendAppPopup rewardManager)
	{
		this.rewardManager = rewardManager;
	}

	private void SetMenu(int idx)
	{
		pointRewardList.SetActive(idx == 0);
		bool showAppList = idx != 0;
		recommendAppList.SetActive(showAppList);
		if (showAppList)
		{
			recommendAppList.GetComponent<RecommendAppList>().SetList(rewardManager, idx);
		}
		topImage.spriteName = ((idx == 0) ? "recommend_top_1" : "recommend_top_2");
		// Each of the first five tab sprites is enabled only when it is the selected index, which
		// highlights one tab.
		for (int i = 0; i < 5; i++)
		{
			menuList[i].enabled = (i == idx);
		}
	}
}
