using System.IO;
using UnityEngine;
using Xunit;

public class ContentsTests
{
	const string Table = Harness.Table, Popups = Harness.Popups;

	/// <summary>Opens a character's contents list with its more button; row n of it (1 = first).</summary>
	static string Open(Harness h, string character)
	{
		// The plus button's tap must answer "ok". Then one game second lets the rows load.
		Assert.Equal("ok", h.Tap(Table + character + "/plusBtn", "OnClick"));
		h.Wait(1);
		return Table + character + "/tweenItem/mainContentsItem(Clone)";
	}

	static MainContentsItem Row(string path)
	{
		return Shell.Named()[path].GetComponent<MainContentsItem>();
	}

	static string Folder(string subType, string id)
	{
		// Downloads land under persistentDataPath/pororo/.pororoPhone/<subType>/<id>.
		return Path.Combine(Application.persistentDataPath, "pororo", ".pororoPhone", subType, id);
	}

	static bool Shown(string path)
	{
		return Harness.Shown(path);
	}

	[Fact]
	public void BuyingAnItemTakesItsPriceAndDownloadsIt()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// A list closed before its rows have loaded loads them when opened again.
			h.Tap(Table + "01pororo/plusBtn", "OnClick");
			// The second tap closes the list again before its rows have loaded.
			h.Tap(Table + "01pororo/plusBtn", "OnClick");
			string row = Open(h, "01pororo") + "#3";
			// The wait's result is not asserted. The next line fails if the status is still not
			// Purchase.
			h.Until(() => Row(row).status != ContentsStatus.None, 5);
			Assert.Equal(ContentsStatus.Purchase, Row(row).status);
			h.Tap(row, "Execute");
			Assert.Equal("ok", h.Tap(Popups + "pororoContentsBuyPopup(Clone)", "ContentsPurchase"));
			Assert.True(h.Until(() => Row(row).status == ContentsStatus.Play, 10), h.Log());
			// 35 - 10 = 25 for the 10-coin item.
			Assert.Equal(25, AppData.Instance.Coin);
			Assert.True(Directory.Exists(Folder("PORORO", "pororo_1_3")));
		}
	}

	[Fact]
	public void BuyingAPackageDownloadsItsItemsInTurn()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			string row = Open(h, "03daily");
			h.Tap(row, "Execute");
			Assert.Equal("ok", h.Tap(Popups + "contentsPackageBuyPopup(Clone)", "PackagePurchase"));
			// The package row is the first one. Its items are rows #2 to #4, and #4 is the last to
			// reach Play.
			Assert.True(h.Until(() => Row(row + "#4").status == ContentsStatus.Play, 10), h.Log());
			// 35 - 20 = 15 for the package.
			Assert.Equal(15, AppData.Instance.Coin);
			foreach (string id in new[] { "daily_4_1", "daily_4_2", "daily_4_3" }) Assert.True(Directory.Exists(Folder("DAILY", id)), id);
			Assert.Equal(ContentsStatus.Play, Row(row + "#2").status);
		}
	}

	[Fact]
	public void AnOwnedPackageDownloadsWithoutBuying()
	{
		using (Harness h = new Harness())
		using (System.Net.Http.HttpClient web = new System.Net.Http.HttpClient()) {
			// Marks the package as bought on the server before the app starts. .Result blocks, and
			// EnsureSuccessStatusCode throws on a non-success status.
			web.PutAsync("http://127.0.0.1:" + h.Port + "/buy/package/daily_pack/pororo/G/device_1/PACKAGE", null).Result.EnsureSuccessStatusCode();
			h.StartToMain();
			string row = Open(h, "03daily");
			// An owned package shows AllDownload instead of a price.
			Assert.Equal(ContentsStatus.AllDownload, Row(row).status);
			h.Tap(row, "Execute");
			Assert.False(Shown(Popups + "contentsPackageBuyPopup(Clone)"));
			Assert.True(h.Until(() => Row(row + "#4").status == ContentsStatus.Play, 10), h.Log());
			Assert.True(Directory.Exists(Folder("DAILY", "daily_4_1")));
			Assert.Equal(15, AppData.Instance.Coin);
		}
	}

	[Fact]
	public void BuyingIsRefusedForTooFewCoins()
	{
		using (Harness h = new Harness("--points 5")) {
			h.StartToMain();
			// The server's --points 5 gives 10 coins in the app.
			Assert.Equal(10, AppData.Instance.Coin);
			// An item needs more coins than its price: 10 coins do not buy a 10-coin item.
			h.Tap(Open(h, "01pororo") + "#3", "Execute");
			h.Tap(Popups + "pororoContentsBuyPopup(Clone)", "ContentsPurchase");
			Assert.True(Shown(Popups + "pointPurchasePopup(Clone)"));
			h.Tap(Open(h, "03daily"), "Execute");
			h.Tap(Popups + "contentsPackageBuyPopup(Clone)", "PackagePurchase");
			// "#2" because the first purchase popup is still open when the second opens.
			Assert.True(Shown(Popups + "pointPurchasePopup(Clone)#2"));
			h.Wait(2);
			Assert.Equal(10, AppData.Instance.Coin);
			// After two seconds, neither refused purchase has started a download.
			Assert.DoesNotContain(Phone.Calls, c => c.StartsWith("downloadStart %pororo_1_3") || c.StartsWith("downloadStart %daily"));
		}
	}

	[Fact]
	public void ADownloadShowsProgressThenPlay()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			string row = Open(h, "01pororo") + "#2";
			Assert.Equal(ContentsStatus.Download, Row(row).status);
			h.Tap(row, "Execute");
			Assert.True(Shown(row + "/progressbar"));
			// While downloading, the extra button turns into a cancel icon.
			Assert.Equal("ico_down_cancel", Row(row).extraButton.spriteName);
			Assert.True(h.Until(() => Row(row).status == ContentsStatus.Play, 10), h.Log());
			Assert.False(Shown(row + "/progressbar"));
			Assert.Equal("ico_play_pororo", Row(row).extraButton.spriteName);
			Assert.True(Directory.Exists(Folder("PORORO", "pororo_1_2")));
		}
	}

	[Fact]
	public void DuringADownloadACallIsRefusedAndASecondTapCancels()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			string rows = Open(h, "01pororo");
			// The three taps fall in one frame: start row 2's download, try to play row 1, then
			// tap row 2 again.
			Shell.Tap(rows + "#2", "Execute", null);
			Shell.Tap(rows, "Execute", null);
			Shell.Tap(rows + "#2", "Execute", null);
			h.Wait(2);
			// Playing during a download is refused with a phone message. The second tap on the
			// downloading row cancels it.
			Assert.Contains("ShowMessage " + InfoMessage.Instance.DOWNLOAD_WARNING_NO_PLAY, Phone.Calls);
			Assert.Contains("downloadCancel", Phone.Calls);
			// A cancelled row returns to Download with no folder left behind.
			Assert.Equal(ContentsStatus.Download, Row(rows + "#2").status);
			Assert.False(Directory.Exists(Folder("PORORO", "pororo_1_2")));
			Assert.False(AppData.Instance.IsPlayContents);
		}
	}

	[Fact]
	public void AFailedDownloadSaysSoAndLeavesNoFolder()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			string row = Open(h, "01pororo") + "#2";
			// With the server gone, the download fails.
			h.StopServer();
			h.Tap(row, "Execute");
			Assert.True(h.Until(() => Shown(Popups + "networkWarningPopup(Clone)"), 10), h.Log());
			Assert.False(Directory.Exists(Folder("PORORO", "pororo_1_2")));
		}
	}

	[Fact]
	public void TheQueueTakesTheNextItemAfterOneEnds()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			string pororo = Open(h, "01pororo") + "#2", loopy = Open(h, "02loopy");
			Shell.Tap(pororo, "Execute", null);
			Shell.Tap(loopy, "Execute", null);
			// Both rows are executed in one frame, yet only one download is started. The other
			// waits in the queue.
			Assert.Single(Phone.Calls.FindAll(c => c.StartsWith("downloadStart %pororo_1_2") || c.StartsWith("downloadStart %loopy")));
			// The loopy row reaches Play only after the queue has taken it next.
			Assert.True(h.Until(() => Row(loopy).status == ContentsStatus.Play, 10), h.Log());
			Assert.True(Directory.Exists(Folder("PORORO", "pororo_1_2")));
			Assert.True(Directory.Exists(Folder("LOOPY", "loopy_1_1")));
		}
	}

	[Fact]
	public void DeletingADownloadedItemRemovesItsFolder()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			string row = Open(h, "01pororo") + "#2";
			h.Tap(row, "Execute");
			Assert.True(h.Until(() => Row(row).status == ContentsStatus.Play, 10), h.Log());
			h.OpenMore("OpenContentsManagement");
			h.Wait(1);
			const string list = "UI Root/MoreManager/ContentsManagement";
			Assert.True(Shown(list + "/grid/contentsItem(Clone)"));
			// Only the one downloaded item is listed.
			Assert.False(Shown(list + "/grid/contentsItem(Clone)#2"));
			// Opened again, the new row takes the first cell, not one after the old row.
			h.Tap(list, "Back");
			h.Tap("UI Root/MoreManager/MoreSubMain", "OpenContentsManagement");
			h.Wait(0.2f);
			// After Back and reopening, the single row sits at x = 0.
			Assert.Equal(0f, Shell.Named()[list + "/grid/contentsItem(Clone)"].transform.localPosition.x);
			h.Tap(list, "SelectAll");
			h.Tap(list, "Delete");
			Assert.True(h.Until(() => !Directory.Exists(Folder("PORORO", "pororo_1_2")), 20), h.Log());
			// Deleting asks through the phone's dialog.
			Assert.Contains(Phone.Calls, c => c.StartsWith("openDialog"));
			h.Wait(1);
			Assert.False(Shown(list + "/grid/contentsItem(Clone)"));
			h.Tap("UI Root/MenuManager/MenuContacts", "Select");
			// Back on the contacts tab, the deleted row can be downloaded again.
			Assert.Equal(ContentsStatus.Download, Row(row).status);
		}
	}
}
