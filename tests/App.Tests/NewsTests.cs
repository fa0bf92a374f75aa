/*
 * Drives the More panel's news pages and the promotion popups around the main screen through
 * Harness. Outcomes are read from Screen() text, AppData's coin total and the recorded phone
 * calls, with Said matching a ShowMessage by its exact text. Rows counts a grid's direct children
 * so paging can be polled. Code fills the three coupon fields and clears the calls, so only what
 * EventCheck triggers is seen. StartThenHangUp is the shared setup for the popups that follow a
 * call.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Notices, FAQ, coupons, the gift jar, promo popups, review and recommended apps from the Main scene.</summary>
public class NewsTests
{
	const string Popups = Harness.Popups;
	const string Zone = "UI Root/MoreManager/EventZone";

	/// <summary>
	/// Looked up on each use so it reaches the AppManager of the current start.
	/// </summary>
	static AppManager App { get { return Object.FindObjectOfType<AppManager>(); } }

	static int Rows(string grid)
	{
		// A key counts when it starts with grid + "/" and has no slash after that prefix. For grid
		// "a/g", "a/g/row" counts and "a/g/row/title" does not, since the search starts at index
		// 4, just past the slash.
		return Shell.Named().Keys.Count(k => k.StartsWith(grid + "/") && k.IndexOf('/', grid.Length + 1) < 0);
	}

	static bool Said(string message)
	{
		return Phone.Calls.Contains("ShowMessage " + message);
	}

	static void Code(Harness h, string a, string b, string c)
	{
		h.Tap(Zone + "/input1/label", "text", a);
		h.Tap(Zone + "/input2/label", "text", b);
		h.Tap(Zone + "/input3/label", "text", c);
		// Calls are cleared after typing, so the test sees only what EventCheck sends.
		Phone.Calls.Clear();
		h.Tap(Zone, "EventCheck");
	}

	[Fact]
	public void NoticesPageWithMoreAndOpenTheirText()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenNotice");
			string grid = "UI Root/MoreManager/NoticeManager/noticeGrid";
			// The first page holds ten rows, and the newest notice is among them.
			Assert.True(h.Until(() => Rows(grid) == 10, 10), h.Screen());
			Assert.Contains("label=\"Notice 12\"", h.Screen());
			h.Tap("UI Root/MoreManager/NoticeManager", "ShowMore");
			Assert.True(h.Until(() => Rows(grid) == 12, 10));
			// 12 notices make two pages: a further "more" asks for nothing.
			h.Tap("UI Root/MoreManager/NoticeManager", "ShowMore");
			// A fixed wait, since there is no change to poll for.
			h.Wait(1);
			Assert.Equal(12, Rows(grid));
			// Row #12 is the last of the twelve and opens notice 1, so the list runs newest first.
			h.Tap(grid + "/noticeItem(Clone)#12", "OpenFAQPopup");
			Assert.Contains("noticePopup(Clone)/body  label=\"Text of notice 1.\"", h.Screen());
		}
	}

	[Fact]
	public void FaqNextPageRowsOpenTheirEntries()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenFaq");
			string grid = "UI Root/MoreManager/FAQManager/faqGrid";
			Assert.True(h.Until(() => Rows(grid) == 10, 10), h.Screen());
			h.Tap("UI Root/MoreManager/FAQManager", "ShowMore");
			// The FAQ's second page adds one row, the eleventh.
			Assert.True(h.Until(() => Rows(grid) == 11, 10));
			Assert.Contains("faqItem(Clone)#11/title  label=\"Who can I ask?\"", h.Screen());
			h.Tap(grid + "/faqItem(Clone)#11", "OpenFAQPopup");
			Assert.Contains("faqPopup(Clone)/body  label=\"Write to the address in the store.\"", h.Screen());
		}
	}

	[Fact]
	public void PointCouponAddsItsPointsOnceThenSaysUsed()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenEventZone");
			int coin = AppData.Instance.Coin;
			// A point coupon adds 30 to the coins and opens the win popup.
			Code(h, "POIN", "T300", "0001");
			Assert.True(h.Until(() => h.Screen().Contains("[EventZoneWin]"), 10));
			Assert.Equal(coin + 30, AppData.Instance.Coin);
			h.Tap(Popups + "eventZoneWinPopup(Clone)", "NextProcess");
			// The same code again is refused with the wrong-coupon message, and no coins or win
			// popup follow.
			Code(h, "POIN", "T300", "0001");
			Assert.True(h.Until(() => Said(InfoMessage.Instance.WRONG_COUPON_ID), 10));
			Assert.Equal(coin + 30, AppData.Instance.Coin);
			Assert.DoesNotContain("[EventZoneWin]", h.Screen());
		}
	}

	[Fact]
	public void AnEmptyPartSendsNothing()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenEventZone");
			// With an empty middle part, no call at all reaches the phone.
			Code(h, "POIN", "", "0001");
			h.Wait(2);
			Assert.Empty(Phone.Calls);
		}
	}

	[Fact]
	public void PrizeCouponSendsNameAndPhone()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenEventZone");
			Code(h, "PRIZ", "E000", "0001");
			string info = Popups + "eventZoneInfoPopup(Clone)";
			Assert.True(h.Until(() => h.Screen().Contains("[EventZoneInfo]"), 10));
			// Sent without a name: the check popup leads back to the form.
			h.Tap(info, "InputComplete");
			h.Tap(Popups + "eventInfoCheckPopup(Clone)", "NextProcess");
			h.Wait(0.1f);
			Assert.DoesNotContain("[EventInfoCheckPopup]", h.Screen());
			// With name and phone filled in, InputComplete shows the number for checking, and
			// CheckYes sends it.
			h.Tap(info + "/inputName/label", "text", "Kim");
			h.Tap(info + "/inputPhone/label", "text", "01012345678");
			h.Tap(info, "InputComplete");
			Assert.Contains("checkPhone  label=\"01012345678\"", h.Screen());
			h.Tap(info, "CheckYes");
			Assert.True(h.Until(() => Said(InfoMessage.Instance.REGIST_COUPON_OKOK), 10));
			Assert.DoesNotContain("[EventZoneInfo]", h.Screen());
			// The topmost popup left is taken from popupList. After Back, the comparison with null
			// is Unity's overloaded one, which is true once the object is destroyed.
			GameObject top = Object.FindObjectOfType<PopupManager>().popupList.Last();
			Assert.True(top != null);
			h.Back();
			Assert.True(top == null);
		}
	}

	[Fact]
	public void GiftJarPaysThePassGuideThenTheFreePointCode()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// On the first start the jar's two steps take the coins from 35 to 65, and no
			// repeated-reward message reaches the log.
			h.Tap(Popups + "giftJarPopup(Clone)", "CommonOk");
			h.Tap(Popups + "giftJarPopup(Clone)", "Close");
			Assert.True(h.Until(() => AppData.Instance.Coin == 65 && !h.Screen().Contains("[GitfJarPopup]"), 10), h.Screen());
			h.Wait(1);
			Assert.DoesNotContain("already rewarded", h.Log());
			Assert.Contains("CoinManager/label  label=\"65\"", h.Screen());
			// Next start that day: no day's point; the pass guide is done, the free point event is still due.
			h.Start();
			Assert.True(h.Until(() => h.InMain() && h.Screen().Contains("[GitfJarPopup]"), 60));
			h.Wait(2);
			Assert.False(Said(InfoMessage.Instance.POINT_FOR_YOU));
			Assert.Equal(65, AppData.Instance.Coin);
			h.Tap(Popups + "giftJarPopup(Clone)", "CommonOk");
			// The free point code then adds 10, from 65 to 75.
			Assert.True(h.Until(() => AppData.Instance.Coin == 75, 10));
		}
	}

	[Fact]
	public void EventPopupLinksThenThePurchasePromotionFollows()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Assert.True(h.Until(() => h.Screen().Contains("[EventPopup]"), 10));
			// The link opens the event address, then the purchase promotion appears. Its Purchase
			// shows the pass_7 request in the log.
			h.Tap(Popups + "eventPopup(Clone)", "LinkMove");
			Assert.Contains("http://www.example.com/event", Engine.OpenedUrls);
			Assert.True(h.Until(() => h.Screen().Contains("[EventPurchasePopup]"), 10));
			h.Tap(Popups + "eventPurchasePopup(Clone)", "Purchase");
			Assert.True(h.Until(() => h.Log().Contains("/구매전/pass_7"), 10));
		}
	}

	[Fact]
	public void DoNotShowKeepsTheEventPopupClosedOnTheNextStart()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Assert.True(h.Until(() => h.Screen().Contains("[EventPopup]"), 10));
			// Each popup's do-not-show choice is kept, so after a restart and a wait neither
			// opens.
			h.Tap(Popups + "eventPopup(Clone)", "DoNotOpen");
			h.Tap(Popups + "eventPurchasePopup(Clone)", "DoNotOpen");
			h.Start();
			Assert.True(h.Until(h.InMain, 60));
			h.Wait(4);
			Assert.DoesNotContain("[EventPopup]", h.Screen());
			Assert.DoesNotContain("[EventPurchasePopup]", h.Screen());
		}
	}

	/// <summary>Closes the start popups, then hangs up once: the free point code, now due, reopens the gift jar.</summary>
	static void StartThenHangUp(Harness h)
	{
		h.StartToMain();
		h.Tap(Popups + "giftJarPopup(Clone)", "CommonOk");
		h.Tap(Popups + "eventPopup(Clone)", "Close");
		h.Tap(Popups + "eventPurchasePopup(Clone)", "Close");
		Assert.True(h.Until(() => AppData.Instance.Coin == 65 && !h.Screen().Contains("[GitfJarPopup]"), 10));
		// A hang-up makes the free point code due and reopens the jar; its OK adds 10.
		App.HangUp();
		Assert.True(h.Until(() => h.Screen().Contains("[GitfJarPopup]"), 10));
		h.Tap(Popups + "giftJarPopup(Clone)", "CommonOk");
		Assert.True(h.Until(() => AppData.Instance.Coin == 75 && !h.Screen().Contains("[GitfJarPopup]"), 10));
	}

	[Fact]
	public void TheSubsEventPopupAfterACallAsksOnTheBackKey()
	{
		using (Harness h = new Harness()) {
			StartThenHangUp(h);
			Assert.Contains("[SubsEventPopup]", h.Screen());
			// The back key asks through the exit popup rather than closing the event popup. Close
			// keeps the event popup, and CommonOk closes both.
			Engine.PressKey(KeyCode.Escape);
			Assert.True(h.Until(() => h.Screen().Contains("[EventExitPopup]"), 20));
			h.Tap(Popups + "eventExitPopup(Clone)", "Close");
			Assert.Contains("[SubsEventPopup]", h.Screen());
			h.Wait(0.2f);
			Engine.PressKey(KeyCode.Escape);
			Assert.True(h.Until(() => h.Screen().Contains("[EventExitPopup]"), 20));
			h.Tap(Popups + "eventExitPopup(Clone)", "CommonOk");
			Assert.DoesNotContain("[SubsEventPopup]", h.Screen());
			Assert.DoesNotContain("[EventExitPopup]", h.Screen());
		}
	}

	[Fact]
	public void TheReviewPopupAfterACallRewardsAndOpensTheStoreOnce()
	{
		using (Harness h = new Harness()) {
			StartThenHangUp(h);
			// NoMoreTwice drops the subscription popup, so the next hang-up brings the review
			// popup instead.
			h.Tap(Popups + "subsEventPopup(Clone)", "NoMoreTwice");
			App.HangUp();
			Assert.Contains("[ReviewPopup]", h.Screen());
			Phone.Calls.Clear();
			// Its OK adds 10 (75 to 85) and sends the store link. A third hang-up shows the review
			// popup no more.
			h.Tap(Popups + "reviewInducePopup(Clone)", "CommonOk");
			Assert.True(h.Until(() => AppData.Instance.Coin == 85, 10));
			Assert.Contains("GoMarketLink market://details?id=com.example.toyphone", Phone.Calls);
			App.HangUp();
			Assert.DoesNotContain("[ReviewPopup]", h.Screen());
		}
	}

	[Fact]
	public void RecommendedAppsListByCategoryAndTheTvAppOpens()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			string menu = "UI Root/RecommendAppPopup/recAppMenu";
			// Opening the panel requests the recommended list from the server, as the log shows.
			// OpenTale then shows that category.
			h.Tap("UI Root/MainUIManager/freePointCharge", "OpenRecommendApp");
			Assert.True(h.Until(() => h.Log().Contains("point/reward/recommend/app"), 10));
			h.Tap(menu, "OpenTale");
			h.Wait(0.5f);
			Assert.Contains("RA_00/appName  label=\"Bedtime tales\"", h.Screen());
			Phone.Calls.Clear();
			// The app row sends a market link. The TV button sends OpenApp with the package and a
			// market-link fallback joined by '%', in that order and with nothing else.
			h.Tap(menu + "/recommendAppList/grid/RA_00", "GoAppLink");
			h.Tap("UI Root/MainUIManager/freePointCharge", "OpenPororoTV");
			Assert.Equal(new[] { "GoMarketLink market://details?id=com.example.tales", "OpenApp kr.co.obsavel.pororotv%market://details?id=kr.co.obsavel.pororotv" }, Phone.Calls.ToArray());
			// The main screen's own button opens the panel too.
			Object.FindObjectOfType<RecommendAppPopup>().gameObject.SetActive(false);
			Assert.Equal("ok", h.Tap("UI Root/MainUIManager", "OpenRecommendPopup"));
			Assert.True(Harness.Shown("UI Root/RecommendAppPopup"));
		}
	}
}
