/*
 * Drives the store from the coin button through the phone's billing and the server, using small
 * helpers. Tap demands an "ok" result, OpenStore waits for the server's product rows, and Pay
 * waits for a new Payment call. PaidBy injects the billing success message with a receipt. The
 * test phone answers purchases unpaid, so coins and passes change only after PaidBy. Tests cover
 * the offline block, the kids lock question, receipt processing and history, a receipt kept on
 * failure and resent, subscription cancel and restore.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The store, the kids lock, payment history, restore and the subscription cancel (jobs 9-12 and 16).</summary>
public class StoreTests
{
	// The player takes a name by its unique ending.
	static void Tap(Harness h, string end, string method, string arg = null)
	{
		// Any result but "ok" fails at once, so a tap that finds no target stops the test there.
		Assert.Equal("ok", h.Tap(end, method, arg));
	}

	// The popup opens on its Point tab once the server's products (E9) are in.
	static void OpenStore(Harness h)
	{
		Tap(h, "coinPurchaseBtn", "OnClick");
		// The second point row signals that the product list is in. The log is shown on failure.
		Assert.True(h.Until(() => h.Screen().Contains("pointItem(Clone)#2  [MainPurchasePointItem]"), 10), h.Log());
	}

	static int Payments()
	{
		return Phone.Calls.Count(c => c.StartsWith("Payment "));
	}

	// The row's purchase goes to the phone's billing, which answers unpaid (PurchaseCancel).
	static void Pay(Harness h, string row)
	{
		// The count is taken before the tap, so only a new Payment call ends the wait.
		int n = Payments();
		Tap(h, row, "PurchaseMenu");
		Assert.True(h.Until(() => Payments() > n, 10), h.Log());
		h.Wait(0.5f);
	}

	// The phone's billing answer a test gives itself: the paid receipt.
	static void PaidBy(Harness h, string receipt, System.Func<bool> done)
	{
		// NativeManager receives the receipt as the billing success message, then done is polled.
		GameObject.Find("NativeManager").SendMessage("OnSuccessPayment", receipt);
		Assert.True(h.Until(done, 20), h.Log());
	}

	static string Label(string path)
	{
		// GameObject.Find returns null when nothing matches, so a missing path throws here.
		return GameObject.Find(path).GetComponent<UILabel>().text;
	}

	[Fact]
	public void CoinButtonOpensTheStoreWithTheServersProductsOnlyOnline()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// Offline mode blocks the store with a warning and no popup.
			AppData.IsOfflineMode = true;
			Tap(h, "coinPurchaseBtn", "OnClick");
			Assert.Contains("ShowMessage " + InfoMessage.Instance.OFFLINE_PURCHASE_WARNING, Phone.Calls);
			Assert.DoesNotContain("[MainPurchasePopup]", h.Screen());
			AppData.IsOfflineMode = false;
			OpenStore(h);
			Assert.True(h.Until(() => h.Screen().Contains("pointItem(Clone)/texture  texture=point_30_on"), 10), h.Log());
			Tap(h, "tabPeriod", "Select");
			Assert.True(h.Until(() => h.Screen().Contains("pass_7/texture  texture=pass_7_on"), 10), h.Log());
		}
	}

	[Fact]
	public void KidsLockRefusesTheWrongBallAndTheAskedOneEndsUnpaid()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Phone.GlobalId = "SG";
			PlayerPrefs.SetInt("pLockOnOff", 1);
			OpenStore(h);
			Tap(h, "pointItem(Clone)", "PurchaseMenu");
			string asked = "";
			// The question sprite is polled until it has a name, which asked keeps for the answer.
			Assert.True(h.Until(() => {
				GameObject q = GameObject.Find("kidsLockPopup(Clone)/question");
				return q != null && (asked = q.GetComponent<UISprite>().spriteName ?? "") != "";
			}, 10), h.Log());
			// The other colour is tried first to test refusal: for q_red the wrong ball is
			// ballBlue.
			string wrong = asked == "q_red" ? "Blue" : "Red";
			Tap(h, "ball" + wrong, "OnPress", "true");
			h.Wait(3.5f);
			Assert.Equal(0, Payments());
			Assert.NotNull(GameObject.Find("kidsLockPopup(Clone)"));
			Tap(h, "ball" + wrong, "OnPress", "false");
			// The ball name is built from the sprite name: q_red gives 'R' from index 2 plus "ed",
			// so ballRed.
			Tap(h, "ball" + char.ToUpper(asked[2]) + asked.Substring(3), "OnPress", "true");
			Assert.True(h.Until(() => Payments() == 1, 10), h.Log());
			// The billing call's fields are joined by '%'. The purchase ends unpaid, so coins stay
			// 35, no pass starts and the store opens again.
			Assert.Contains("Payment toyphone.point_30%point_30%30 points%1100%N", Phone.Calls);
			h.Wait(1);
			Assert.Equal(35, AppData.Instance.Coin);
			Assert.Equal("35", Label("CoinManager/label"));
			Assert.False(AppData.Instance.IsPeriodService);
			OpenStore(h);
		}
	}

	[Fact]
	public void PaidReceiptsAddPointsAndPassAndTheHistoryListsThem()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Phone.GlobalId = "SG";
			OpenStore(h);
			Pay(h, "pointItem(Clone)#2");
			// The second point row and its receipt raise 35 to 135, on screen too.
			PaidBy(h, "receipt-100", () => AppData.Instance.Coin == 135 && Label("CoinManager/label") == "135");
			OpenStore(h);
			Tap(h, "tabPeriod", "Select");
			Assert.True(h.Until(() => h.Screen().Contains("pass_7  [MainPurchaseFreePassItem]"), 10), h.Log());
			Pay(h, "pass_7");
			// The 7-day pass receipt sets seven days and the period flag.
			PaidBy(h, "receipt-pass", () => AppData.Instance.PeriodDayCount == 7 && AppData.Instance.IsPeriod);
			OpenStore(h);
			Tap(h, "tabPayment", "Select");
			Assert.True(h.Until(() => h.Screen().Contains("paymentItem(Clone)#2"), 10), h.Log());
			string screen = h.Screen();
			Assert.Contains("label=\"100 points\"", screen);
			Assert.Contains("label=\"7-day pass\"", screen);
		}
	}

	[Fact]
	public void FailedReceiptIsKeptAndSentAgainAtTheNextStart()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Phone.GlobalId = "SG";
			OpenStore(h);
			Pay(h, "pointItem(Clone)");
			// With the server down, the receipt is kept in pur.dat and the coins stay 35.
			string kept = Path.Combine(Application.temporaryCachePath, "pur.dat");
			h.StopServer();
			PaidBy(h, "receipt-30", () => File.Exists(kept));
			Assert.Equal(35, AppData.Instance.Coin);
			h.StartServer();
			h.StartToMain();
			// The next start resends the receipt and removes the file.
			Assert.True(h.Until(() => !File.Exists(kept), 20), h.Log());
			// The account read at the start may answer before the resent receipt: back to the app, it reads it again.
			GameObject.Find("CoinManager").SendMessage("OnApplicationPause", false);
			// The reread shows the 30 points: 65.
			Assert.True(h.Until(() => AppData.Instance.Coin == 65, 10), h.Log());
		}
	}

	[Fact]
	public void CancelledSubscriptionEndsThePeriodWhenTheServerSaysToday()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// On this market and logged in, a bought pass offers a cancel row. Confirming in its
			// popup sends cancelSubscription, and the server's same-day end sets PeriodDayCount to
			// -1.
			Phone.Market = "T";
			Phone.LoggedIn = true;
			OpenStore(h);
			Tap(h, "tabPeriod", "Select");
			Assert.True(h.Until(() => h.Screen().Contains("pass_7  [MainPurchaseFreePassItem]"), 10), h.Log());
			Pay(h, "pass_7");
			PaidBy(h, "receipt-pass", () => AppData.Instance.PeriodDayCount == 7);
			OpenStore(h);
			Tap(h, "tabPeriod", "Select");
			Assert.True(h.Until(() => h.Screen().Contains("cancelSubs  [CancelSubsItem]"), 10), h.Log());
			Tap(h, "cancelSubs", "CancelSubscription");
			Tap(h, "cancelSubsPopup(Clone)", "CancelSubscription");
			Assert.True(h.Until(() => AppData.Instance.PeriodDayCount == -1, 10), h.Log());
			Assert.Contains("cancelSubscription toyphone.pass_7%pass_7%7-day pass%2200", Phone.Calls);
		}
	}

	[Fact]
	public void RestoreTabSendsThePhonesRestoreToTheServer()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Phone.GlobalId = "CN";
			OpenStore(h);
			Tap(h, "tabRestore", "Select");
			Tap(h, "MainPurchaseRestoreItemMenu", "Restore");
			// The log shows the server's restore answer with status 1.
			Assert.True(h.Until(() => h.Log().Contains("GETAPIRESTORE : {\"status\":1}"), 10), h.Log());
		}
	}
}
