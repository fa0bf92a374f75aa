/*
 * Checks the start path from the intro to the main screen against a local test server. It covers
 * the loaded data, the forced and optional update popup, offline starts from saved copies, the
 * network warning and the version-gated install of cached files. Each test builds a Harness, some
 * with an update option or the server down, and inspects the screen, PlayerPrefs, files and
 * AppData.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>
	/// One contact row of the main table. Its content rows exist only after its plus button is
	/// tapped.
	/// </summary>
	const string Daily = "UI Root/ContactsManager/MainManager/mainTable/03daily";

	[Fact]
	public void IntroReachesMainWithTheServersData()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// The server's data brings the coins to 35, and the day's point is announced.
			Assert.True(h.Until(() => AppData.Instance.Coin == 35, 20));
			Assert.Contains("ShowMessage " + InfoMessage.Instance.POINT_FOR_YOU, Phone.Calls);
			Assert.True(Directory.Exists(Path.Combine(Application.persistentDataPath, "pororo", ".cache")));
			// Requests go to the local test server on the harness port.
			Assert.StartsWith("http://127.0.0.1:" + h.Port + "/", WebAsync.GetUrl(false, "x"));
			AppManager app = Object.FindObjectOfType<AppManager>();
			Assert.True(app.audio.isPlaying);
			Assert.True(h.Until(() => app.fg.mainTexture != null && app.bg.mainTexture != null, 20));
			string screen = h.Screen();
			Assert.Contains("CoinManager/label  label=\"35\"", screen);
			Assert.Contains("[EventPopup]", screen);
			Assert.Contains("[GitfJarPopup]", screen);
			// A contact's rows open under its plus button, each with its price from E4/E5.
			Assert.DoesNotContain(Daily + "/tweenItem", screen);
			Assert.Equal("ok", h.Tap(Daily + "/plusBtn", "OnClick"));
			h.Wait(2);
			Assert.Contains(Daily + "/tweenItem/mainContentsItem(Clone)#2/itemTag/price  label=\"10\"", h.Screen());
			Assert.DoesNotContain("Exception", h.Log());
		}
	}

	[Theory]
	[InlineData("Y", false)]
	[InlineData("O", true)]
	public void UpdateShowsThePopupAndOnlyAnOptionalOneGoesOn(string force, bool reachesMain)
	{
		// Y marks the update forced and O optional. Only for O must closing the popup reach the
		// main screen without a quit request.
		using (Harness h = new Harness("--update " + force)) {
			h.Start();
			Assert.True(h.Until(() => h.Screen().Contains("[UpdateInfoPopup]"), 20));
			Assert.True(Shell.Named()["UI Root/IntroText"].GetComponent<UISprite>().atlas != null);
			h.Tap("UI Root/UpdateInfoPopup", "Close");
			Assert.Equal(reachesMain, h.Until(h.InMain, 20) && !Engine.QuitRequested);
		}
	}

	[Fact]
	public void AnInstalledVersionAboveTheLastOneSkipsTheUpdate()
	{
		using (Harness h = new Harness("--update Y")) {
			h.Start();
			// A higher installed version, set after Start, still lets the intro skip the forced
			// update.
			Phone.Version = "100.0.0";
			Assert.True(h.Until(h.InMain, 30));
		}
	}

	[Fact]
	public void OfflineStartUsesTheSavedCopies()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// Two starts leave saved copies of the server data.
			h.StartToMain();
			Assert.True(h.Until(() => AppData.Instance.Coin == 35, 20));
			// With the server stopped, the start runs offline on the last known coins, the saved
			// address table and the saved contacts.
			h.StopServer();
			h.StartToMain();
			Assert.True(AppData.IsOfflineMode);
			Assert.Equal(35, AppData.Instance.Coin);   // the last known coins
			Assert.Contains("CoinManager/label  label=\"35\"", h.Screen());
			Assert.StartsWith("http://api.service.example:7010/", WebAsync.GetUrl(false, "x"));   // the UrlInfo table
			Assert.Contains(Daily + "  [MainItem]", h.Screen());
		}
	}

	[Fact]
	public void FirstStartWithoutServerShowsTheNetworkWarning()
	{
		using (Harness h = new Harness(serverUp: false)) {
			h.Start();
			Assert.True(h.Until(() => h.Screen().Contains("[NetworkWarningPopup]"), 30));
			// The warning keeps the app out of the main screen.
			Assert.False(h.Until(h.InMain, 5));
		}
	}

	[Fact]
	public void StartTakesAPackageIdWithoutUnderscoreAndKeepsNoFailedBundle()
	{
		using (Harness h = new Harness(serverUp: false)) {
			// The server's data with the package id "daily" and no asset bundle to download.
			h.StartServerOver("catalog.json", t => t.Replace("\"id\": \"daily_pack\"", "\"id\": \"daily\""), "assetbundle.unity3d");
			h.StartToMain();
			Assert.Equal("ok", h.Tap(Daily + "/plusBtn", "OnClick"));
			h.Wait(1);
			Assert.Contains(Daily + "/tweenItem/mainContentsItem(Clone)/itemTag/price  label=\"10\"", h.Screen());
			// The missing bundle leaves no file at its path, while the contents still show.
			Assert.False(File.Exists(CalnovexConfig.GetAssetBundlePath()));
		}
	}

	[Fact]
	public void InstallIsSkippedAtTheSameVersionOnly()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			string file = Path.Combine(Application.persistentDataPath, "pororo", ".cache", "non_contents.png");
			// Deleting a cached file and restarting at the same version does not bring it back.
			File.Delete(file);
			h.StartToMain();
			Assert.False(File.Exists(file));
			// A different saved version forces the install to run again, restoring the file. Save
			// writes the change before the restart.
			PlayerPrefs.SetString("PororoVersion", "0");
			PlayerPrefs.Save();
			h.StartToMain();
			Assert.True(File.Exists(file));
		}
	}
}
