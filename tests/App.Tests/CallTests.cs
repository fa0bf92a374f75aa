using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CallTests
{
	/// <summary>
	/// Tip is the simple tip popup's clone path under parentPopup. Shown(Tip) is true only while
	/// that popup exists.
	/// </summary>
	const string Rows = Harness.Table, Popups = Harness.Popups, Tip = Popups + "simpleTipPopup(Clone)";
	const string CallScreen = "UI Root/CalnovexManager";

	/// <summary>
	/// Only checks that the path is a key of Shell.Named(). A "#2" suffix, as used below, names a
	/// second object with the same path.
	/// </summary>
	static bool Shown(string path) { return Harness.Shown(path); }

	/// <summary>Opens a character's contents list and taps its first row until the row shows the icon.</summary>
	static string OpenRow(Harness h, string character, string icon)
	{
		// This is the first row's path. Its status is None until the list has loaded it.
		string row = Rows + character + "/tweenItem/mainContentsItem(Clone)";
		h.Tap(Rows + character + "/plusBtn", "OnClick");
		// Taps the plus button, then waits up to 20 s for the row to appear and get a status.
		Assert.True(h.Until(() => Shown(row) && Shell.Named()[row].GetComponent<MainContentsItem>().status != ContentsStatus.None, 20));
		// A row already in Play is returned untouched. Otherwise Execute (a download) runs once,
		// and the row counts as ready when its extra button shows the given play icon.
		if (Shell.Named()[row].GetComponent<MainContentsItem>().status != ContentsStatus.Play) {
			h.Tap(row, "Execute");
			Assert.True(h.Until(() => Shell.Named()[row + "/extraButton"].GetComponent<UISprite>().spriteName == icon, 20), h.Log());
		}
		return row;
	}

	[Fact]
	public void RowCallChargesPlaysTheTablesAndHangsUpAtTheEnd()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// The starting balance of 35 must arrive from the server before charges are checked.
			Assert.True(h.Until(() => AppData.Instance.Coin == 35, 20));
			h.Tap(OpenRow(h, "01pororo", "ico_play_pororo"), "Execute");
			Assert.True(Shown(Tip));
			// A call screen piece rising 0.1 in 5 steps ends where it is set to.
			CalnovexAnimator ani = new GameObject("ani").AddComponent<CalnovexAnimator>();
			// includeInactive is true because the call screen is not shown yet. The animator goes
			// under that manager before CommonOk, so it runs when the call opens.
			ani.transform.parent = GameObject.Find("UI Root").GetComponentsInChildren<CalnovexManager>(true)[0].transform;
			ani.to = new Vector3(0, 0.1f, 0);
			ani.frame = 5;
			h.Tap(Tip, "CommonOk");
			Assert.True(h.Until(() => Shown(CallScreen), 10), h.Log());
			// 35 - 5 = 30: a pororo call costs 5.
			Assert.Equal(30, AppData.Instance.Coin);
			Assert.True(Object.FindObjectOfType<CalnovexManager>().callend.target.atlas != null);
			Transform cam = Object.FindObjectOfType<Camera>().transform;
			// Both the camera pulled back past z -13.9 and the call texture must be seen in the
			// same frame.
			Assert.True(h.Until(() => cam.localPosition.z < -13.9f && Shown("UI Root/AppManager/callTexture"), 10));
			// The stub's Vector3 equality is approximate, so five steps of 0.02 may end a little
			// off 0.1 and still pass.
			Assert.Equal(ani.to, ani.transform.localPosition);
			Assert.True(h.Until(() => !Shown(CallScreen), 20));
			h.Wait(0.1f);
			// Wait(0.1f) gives two frames, so models destroyed when the screen closed are gone
			// from Models.
			Assert.Equal(0, GameObject.Find("Models").transform.childCount);
			// The top bar label must show the same 30 as AppData after the charge.
			Assert.Equal("30", Shell.Named()["UI Root/CoinManager/label"].GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void RandomCallHangsUpByTheButtonAndByBackTwice()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// With this pref set, RandomPlay reaches the call screen without the tip popup.
			PlayerPrefs.SetInt(SimpleTipPopup.SIMPLE_TIP_KEY, SimpleTipPopup.SIMPLE_TIP_SHOW);
			h.Tap(Rows + "01pororo", "RandomPlay");
			Assert.True(h.Until(() => Shown(CallScreen), 10), h.Log());
			h.Tap(CallScreen, "CallEnd");
			// CallEnd closes the screen within the tap's single frame and clears the play state.
			Assert.False(Shown(CallScreen));
			Assert.False(AppData.Instance.IsPlayContents);
			h.Tap(Rows + "01pororo", "RandomPlay");
			Assert.True(h.Until(() => Shown(CallScreen), 10));
			Engine.PressKey(KeyCode.Escape);
			h.Wait(0.3f);
			// The first Escape leaves the call up. Only a second Escape hangs up.
			Assert.True(Shown(CallScreen));
			Engine.PressKey(KeyCode.Escape);
			h.Wait(0.3f);
			Assert.False(Shown(CallScreen));
			// Two calls at 5 each: 35 - 10 = 25.
			Assert.Equal(25, AppData.Instance.Coin);
		}
	}

	[Fact]
	public void AlarmCallDialsAtStartAndOnThePhonesCall()
	{
		using (Harness h = new Harness()) {
			// Start, not StartToMain: with Phone.CallType set, the app dials that call on its own
			// from Intro, so up to 60 s are allowed for the tip.
			h.Start();
			Phone.CallType = "pororo_1_1";
			Assert.True(h.Until(() => Shown(Tip), 60), h.Log());
			h.Tap(Tip, "CommonOk");
			Assert.True(h.Until(() => Shown(CallScreen), 10));
			h.Tap(CallScreen, "CallEnd");
			// The phone's OnCall with the same id dials again after the first call was ended.
			h.Tap("NativeManager", "OnCall", "pororo_1_1");
			Assert.True(h.Until(() => Shown(CallScreen), 10));
			Assert.Equal(25, AppData.Instance.Coin);
		}
	}

	[Fact]
	public void SongPlaysThroughThePhonesPlayerAndReturnsToTheList()
	{
		using (Harness h = new Harness(serverUp: false)) {
			// RANGE with range 2 from today's song, song_1_1 on every day: two song rows.
			h.StartServerOver("config.json", t => t.Replace("\"MANY\"", "\"RANGE\"").Replace("song_1_2,song_1_3", "song_1_1,song_1_1"));
			h.StartToMain();
			Phone.PlaySeconds = 0.5f;
			string row = OpenRow(h, "04song", "ico_play_song");
			Assert.True(Shown(row + "#2") && !Shown(row + "#3"));
			// A lyrics delay with a decimal point, on a phone whose language writes a decimal comma.
			File.WriteAllText(Application.persistentDataPath + "/pororo/.pororoPhone/SONG/song_1_1/lyrics.txt", "0.5^la la la\n2^la la la la");
			// Under fr-FR, "0.5" must still be read with a decimal point for the delay to work.
			CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
			h.Tap(row, "Execute");
			h.Tap(Tip, "CommonOk");
			// The song is handed to the phone's player as a command ending in the song's mp4 path
			// in the data folder.
			Assert.True(h.Until(() => Phone.Calls.Any(c => c.StartsWith("angelPlayerStart ") && c.EndsWith("/.pororoPhone/SONG/song_1_1/song_1_1.mp4")), 20), h.Log());
			Assert.True(AppManager.UnuseMenu);
			UILabel lyrics = Shell.Named()["UI Root/AppManager/label"].GetComponent<UILabel>();
			// The second lyric line is shown and enabled, so the delays were parsed.
			Assert.True(h.Until(() => h.Screen().Contains("UI Root/AppManager/label  label=\"la la la la\"") && lyrics.enabled, 5));
			// The culture is set back before the remaining checks, so it cannot affect them.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			// No open file descriptor of this process still points at lyrics.txt, which requires
			// the file to have been closed. This check reads /proc, so it only works on Linux.
			Assert.DoesNotContain(Directory.GetFiles("/proc/self/fd"), f => ("" + new FileInfo(f).LinkTarget).EndsWith("lyrics.txt"));
			// When playback ends, the menus come back and the VOD indicator goes away.
			Assert.True(h.Until(() => !AppManager.UnuseMenu && !Shown("UI Root/VodIndicator"), 20));
			Assert.Equal(30, AppData.Instance.Coin);
		}
	}

	[Fact]
	public void FreeCallFromE13ShowsTheTagAndCostsNothing()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Assert.True(h.Until(() => AppData.Instance.Coin == 35, 20));
			string row = OpenRow(h, "02loopy", "ico_play_loopy");
			// Only the first loopy row carries the free tag. The second row's tag path is absent.
			Assert.True(Shown(row + "/freeTag"));
			Assert.False(Shown(Rows + "02loopy/tweenItem/mainContentsItem(Clone)#2/freeTag"));
			h.Tap(row, "Execute");
			Assert.True(h.Until(() => Shown(CallScreen), 10), h.Log());
			// The free call leaves the 35 coins unchanged.
			Assert.Equal(35, AppData.Instance.Coin);
		}
	}

	[Fact]
	public void ACallLeavingTwoCoinsShowsTheCoinIcons()
	{
		using (Harness h = new Harness("--points 2")) {
			h.StartToMain();
			// The sprite starts inactive and is added to the CoinManager's coinStatus list. The
			// call must activate it once the coin count is 2.
			UISprite icon = new GameObject("coin").AddComponent<UISprite>();
			icon.gameObject.SetActive(false);
			Object.FindObjectOfType<CoinManager>().coinStatus.Add(icon);
			PlayerPrefs.SetInt(SimpleTipPopup.SIMPLE_TIP_KEY, SimpleTipPopup.SIMPLE_TIP_SHOW);
			h.Tap(Rows + "01pororo", "RandomPlay");
			Assert.True(h.Until(() => AppData.Instance.Coin == 2 && icon.gameObject.activeSelf, 10), h.Log());
		}
	}

	/// <summary>Calls with these coins, the popups closed first.</summary>
	static void Call(Harness h, int coins, string id)
	{
		// All popups under parentPopup are destroyed first, so the popup checked afterwards is the
		// one this call opened.
		foreach (Transform t in GameObject.Find("parentPopup").transform) Object.Destroy(t.gameObject);
		h.Wait(0.1f);
		AppData.Instance.Coin = coins;
		// Calls CallPororoPhone directly with the contents for the id, skipping row taps. The cast
		// requires GetPhoneContents to return a CTPororoPhone for that id.
		Object.FindObjectOfType<AppManager>().CallPororoPhone((CTPororoPhone)InstanceDB.Instance.GetPhoneContents(id));
		h.Wait(0.1f);
	}

	/// <summary>The parent id (the id cut 2 characters before its last '_') picks the price: loopy 10, pororo and daily 5.</summary>
	[Fact]
	public void CoinRuleByTheParentsCallPointAndPeriod()
	{
		using (Harness h = new Harness("--points 0")) {
			h.StartToMain();
			// Each case is coins, id, and whether the purchase popup is expected. For daily_4_2,
			// the last '_' is at index 7, so cutting 2 before gives "daily", with a price of 5: 9
			// coins pass. For loopy_1_2 the price is 10: 9 coins fail and 10 pass.
			foreach (object[] c in new[] { new object[] { 4, "pororo_1_1", true }, new object[] { 5, "pororo_1_1", false },
				new object[] { 9, "daily_4_2", false }, new object[] { 9, "loopy_1_2", true }, new object[] { 10, "loopy_1_2", false } }) {
				Call(h, (int)c[0], (string)c[1]);
				Assert.Equal((bool)c[2], Shown(Popups + "pointPurchasePopup(Clone)"));
				// A refused call shows the purchase popup. An allowed one shows the tip and sets
				// IsPlayContents instead.
				Assert.Equal(!(bool)c[2], Shown(Tip));
				Assert.Equal(!(bool)c[2], AppData.Instance.IsPlayContents);
				// The tip is still open in either case, so the menus stay usable.
				Assert.False(AppManager.UnuseMenu);
			}
			// The server (the day's 5 coins) refuses a 10-coin call the top bar allows: the menus are as before the call.
			PlayerPrefs.SetInt(SimpleTipPopup.PREMIUM_TIP_KEY, SimpleTipPopup.PREMIUM_TIP_SHOW);
			Call(h, 100, "loopy_1_2");
			Assert.True(h.Until(() => Shown(Popups + "pointPurchasePopup(Clone)"), 10), h.Log());
			Assert.False(AppManager.UnuseMenu || AppData.Instance.IsPlayContents);
			AppManager app = Object.FindObjectOfType<AppManager>();
			// After the server refuses, the coin purchase button's collider is enabled again and
			// the screen's audio is playing.
			Assert.True(app.coinPurchaseBtn.collider.enabled && app.audio.isPlaying);
			h.Back();
			// Escape with the purchase popup open does not lead to the back-twice message.
			Assert.DoesNotContain("ShowMessage " + InfoMessage.Instance.BACK_BUTTON_DOUBLE_CLICK, Phone.Calls);
			AppData.Instance.PeriodDayCount = 3;
			Call(h, 0, "pororo_1_1");
			// With PeriodDayCount 3, a call at 0 coins goes ahead without a purchase popup or tip.
			Assert.True(AppManager.UnuseMenu);
			Assert.False(Shown(Popups + "pointPurchasePopup(Clone)") || Shown(Tip));
		}
	}

	[Fact]
	public void OfflineCallIsChargedLocallyAndReplayedAtTheNextStart()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			Assert.True(h.Until(() => AppData.Instance.Coin == 35, 20));
			PlayerPrefs.SetInt(SimpleTipPopup.SIMPLE_TIP_KEY, SimpleTipPopup.SIMPLE_TIP_SHOW);
			// The server is stopped after reaching Main, so this call runs offline.
			h.StopServer();
			h.Tap(Rows + "01pororo", "RandomPlay");
			Assert.True(h.Until(() => Shown(CallScreen), 20), h.Log());
			Assert.Equal(30, AppData.Instance.Coin);
			Assert.True(AppData.IsOfflineMode);
			// The call is recorded as a history row: type, id and a 17-digit number, ending in
			// %NL.
			Assert.Matches("^call,PORORO,pororo_1_1,\\d{17}%NL$", OfflineManager.GetCallHistoryList()[0]);
			h.Tap(CallScreen, "CallEnd");
			h.StartServer();
			h.StartToMain();
			// After the restart with the server up, every history row is emptied, so the stored
			// call was sent.
			Assert.True(h.Until(() => OfflineManager.GetCallHistoryList().All(r => r == string.Empty), 20), h.Log());
		}
	}
}
