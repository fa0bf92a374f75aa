/*
 * Drives the main screen's menus end to end through Harness taps. Each test checks three things:
 * what Screen() reports as shown, what PlayerPrefs keeps, and what Phone.Calls records as handed
 * to the phone. Each test opens its own Harness in a using block and reaches the main screen with
 * StartToMain, then calls StartToMain again to check what survives a restart. Alarms are kept one
 * per alarmInfo_n key as caret-separated fields, and AddAlarm is the shared way to make one at the
 * default time. Popups that open on start are closed with Back loops capped at five presses before
 * the back-key path is checked.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Paths are joined by plain concatenation, so each prefix keeps its trailing slash. Item is
	/// the first alarm row, and appending "#n" addresses the n-th row: editing Item + "#3" lands in
	/// alarmInfo_2.
	/// </summary>
	const string More = "UI Root/MoreManager/";
	const string Add = More + "AlarmAdd/";
	const string Item = More + "AlarmSetup/grid/alarmItem(Clone)";

	/// <summary>A new alarm at the default time with the given days toggled (Monday starts on).</summary>
	static void AddAlarm(Harness h, params string[] days)
	{
		// Opens the add form at the default 8:00 AM.
		h.Tap(More + "AlarmSetup", "AddAlarm");
		// Monday starts on, so listing MON turns it off. AddAlarm(h, "MON") leaves no day, and
		// AddAlarm(h, "MON", "TUE") saves TUE alone.
		foreach (string d in days) h.Tap(Add + d, "SetWeekType");
		h.Tap(More + "AlarmAdd", "Save");
		h.Wait(0.1f);
	}

	[Fact]
	public void TabsSwitchPanelsAndBackClosesPopupsThenGoesBackThenAsksToExit()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.Tap("UI Root/MenuManager/MenuKeypad", "Select");
			string s = h.Screen();
			Assert.Contains("UI Root/KeypadManager  [KeypadManager]", s);
			Assert.DoesNotContain("UI Root/ContactsManager", s);
			Assert.Contains("UI Root/MenuManager/keypadBg  sprite=effect_tab_keypad", s);
			Assert.Contains("playing=KR_Keypad", s);
			// DownCancelSelect puts back the last chosen tab's highlight.
			h.Tap("UI Root/MenuManager", "DownCancelSelect");
			Assert.Contains("UI Root/MenuManager/keypadBg  sprite=effect_tab_keypad", h.Screen());
			h.OpenMore("OpenSetup");
			// Opening a More item replaces the keypad panel, so its tag is gone from the screen.
			Assert.DoesNotContain("[KeypadManager]", h.Screen());
			PopupManager popups = Object.FindObjectOfType<PopupManager>();
			// Popups appear on start without a tap, so the test polls until one is counted. The
			// Back loop stops after five presses, so a popup that never closes fails the next
			// assertion instead of looping.
			Assert.True(h.Until(() => popups.OpenedPopupCount > 0, 10));
			for (int i = 0; i < 5 && popups.OpenedPopupCount > 0; i++) h.Back();
			Assert.Equal(0, popups.OpenedPopupCount);
			Assert.Contains(More + "SetupManager  [SetupManager]", h.Screen());
			// With the popups gone, Back steps from the setup page to the More main page.
			h.Back();
			Assert.Contains(More + "MoreSubMain  [MoreSubMain]", h.Screen());
			// No exit request may be sent while pages remain to go back to; only the two further
			// presses reach the exit prompt.
			Assert.DoesNotContain("EscapeKeyDown", Phone.Calls);
			h.Back();
			h.Back();
			Assert.Contains("EscapeKeyDown", Phone.Calls);
		}
	}

	[Fact]
	public void AnAlarmIsSavedInTheCodesFormatHandedToThePhoneAndListedAfterARestart()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenAlarmSetup");
			h.Tap(More + "AlarmSetup", "AddAlarm");
			// One tap each moves the default 08:00 am to 09:10 pm: hours 8 to 9, minutes 00 to 10,
			// am to pm.
			h.Tap(Add + "alarmTimeItem", "SetHours");
			h.Tap(Add + "alarmTimeItem", "SetMinutes");
			h.Tap(Add + "alarmTimeItem", "SetAmPm");
			h.Tap(Add + "FRI", "SetWeekType");
			// The content list's row is only on screen after a wait, hence the polling before it
			// is tapped.
			h.Tap(More + "AlarmAdd", "SetContents");
			string pororo = More + "AlarmTypeManager/mainTable/alarmTypeItem(Clone)/tweenItem/alarmContentsItem(Clone)";
			Assert.True(h.Until(() => h.Screen().Contains(pororo), 20));
			h.Tap(pororo, "SetContentsName");
			h.Tap(More + "AlarmAdd", "Save");
			// Fields are joined by '^': on flag, content id, hh:mm, am/pm, days joined by commas
			// in week order (MON before FRI, though FRI was the only tap), and the type.
			const string saved = "true^pororo_1_1^09:10^pm^MON,FRI^PORORO";
			Assert.Equal(saved, PlayerPrefs.GetString("alarmInfo_0"));
			// The phone is handed the key and the value joined by the same separator.
			Assert.Contains("SendSetting alarmInfo_0^" + saved, Phone.Calls);

			// A second new alarm steps from the 8:00 AM it shows, not from the time saved before.
			h.Tap(More + "AlarmSetup", "AddAlarm");
			h.Tap(Add + "alarmTimeItem", "SetHours");
			h.Tap(Add + "alarmTimeItem", "SetMinutes");
			h.Tap(Add + "alarmTimeItem", "SetAmPm");
			string s = h.Screen();
			// Had the form stepped from the saved 09:10 pm, one tap each would not give 09, 10 and
			// pm again.
			Assert.Contains(Add + "alarmTimeItem/hours  sprite=bt_alarm_2_09", s);
			Assert.Contains(Add + "alarmTimeItem/minutes  sprite=bt_alarm_3_10", s);
			Assert.Contains(Add + "alarmTimeItem/amPm  sprite=bt_alarm_1_pm", s);

			// After the restart the list is rebuilt from alarmInfo_0. The time label joins hours
			// and minutes with two spaces, and the days show as their display labels.
			h.StartToMain();
			h.OpenMore("OpenAlarmSetup");
			s = h.Screen();
			Assert.Contains(Item + "/alarmTime  label=\"09  10\"", s);
			Assert.Contains(Item + "/alarmAmPm  label=\"PM\"", s);
			Assert.Contains(Item + "/alarmDate  label=\"월, 금\"", s);
			Assert.Contains(Item + "/alarmType  label=\"Hello Pororo\"", s);
			// The saved alarm is among the recorded phone calls after the restart as well.
			Assert.Contains("SendSetting alarmInfo_0^" + saved, Phone.Calls);
		}
	}

	[Fact]
	public void SavingWithNoDayKeepsNothingAndNoCharacterTakesTheDefault()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenAlarmSetup");
			// Toggling the pre-set Monday off leaves no day. Save then keeps nothing, leaves the
			// form open and sends no alarm.
			AddAlarm(h, "MON");
			Assert.Equal("", PlayerPrefs.GetString("alarmInfo_0"));
			Assert.Contains(More + "AlarmAdd  [AlarmAdd]", h.Screen());
			Assert.DoesNotContain(Phone.Calls, c => c.StartsWith("SendSetting alarmInfo"));
			// With a day chosen and no content picked, the default content id and type are stored
			// with the default time.
			h.Tap(Add + "SUN", "SetWeekType");
			h.Tap(More + "AlarmAdd", "Save");
			Assert.Equal("true^daily_4_1^08:00^am^SUN^daily", PlayerPrefs.GetString("alarmInfo_0"));
		}
	}

	[Fact]
	public void AlarmsSwitchOffEditAndDeletingAMiddleOneKeepsTheLaterOnesListedAfterARestart()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenAlarmSetup");
			// Slots 0, 1 and 2 get MON, TUE and WED.
			AddAlarm(h);
			AddAlarm(h, "MON", "TUE");
			AddAlarm(h, "MON", "WED");
			// The unnumbered Item is row one, so its switch sets alarmInfo_0's first field to
			// false and resends it.
			h.Tap(Item, "SwitchBtnToggle");
			Assert.Equal("false^daily_4_1^08:00^am^MON^daily", PlayerPrefs.GetString("alarmInfo_0"));
			Assert.Contains("SendSetting alarmInfo_0^false^daily_4_1^08:00^am^MON^daily", Phone.Calls);

			// Row #3 is slot 2. Adding THU to its WED gives WED,THU, and the row's label updates
			// without a restart.
			h.Tap(Item + "#3", "OpenAlarmAdd");
			h.Tap(Add + "THU", "SetWeekType");
			h.Tap(More + "AlarmAdd", "Save");
			Assert.Equal("true^daily_4_1^08:00^am^WED,THU^daily", PlayerPrefs.GetString("alarmInfo_2"));
			Assert.Contains(Item + "#3/alarmDate  label=\"수, 목\"", h.Screen());

			// In edit mode, deleting row #2 (slot 1) moves slot 2 down into slot 1 and empties
			// slot 2.
			h.Tap(More + "AlarmSetup", "EditAlarm");
			h.Tap(Item + "#2", "DeleteItem");
			h.Wait(0.1f);
			const string moved = "true^daily_4_1^08:00^am^WED,THU^daily";
			Assert.Equal(moved, PlayerPrefs.GetString("alarmInfo_1"));
			Assert.Equal("", PlayerPrefs.GetString("alarmInfo_2"));
			// Every slot from the deleted one onward is first sent to the phone switched off, with
			// its old content. The moved alarm is then resent under its new key as the last call.
			Assert.Contains("SendSetting alarmInfo_1^false^daily_4_1^08:00^am^TUE^daily", Phone.Calls);
			Assert.Contains("SendSetting alarmInfo_2^false^daily_4_1^08:00^am^WED,THU^daily", Phone.Calls);
			Assert.Equal("SendSetting alarmInfo_1^" + moved, Phone.Calls.Last());
			Assert.Contains(Item + "#2/alarmDate  label=\"수, 목\"", h.Screen());

			h.StartToMain();
			h.OpenMore("OpenAlarmSetup");
			string s = h.Screen();
			// After a restart the two kept alarms are rows one and two.
			Assert.Contains(Item + "/alarmDate  label=\"월\"", s);
			Assert.Contains(Item + "#2/alarmDate  label=\"수, 목\"", s);
			// MON is toggled off, so only SAT is saved, into slot 2, the first key past the two
			// kept alarms.
			AddAlarm(h, "MON", "SAT");
			Assert.Equal("true^daily_4_1^08:00^am^SAT^daily", PlayerPrefs.GetString("alarmInfo_2"));
		}
	}

	[Fact]
	public void CallSettingsAreKeptAndHandedToThePhone()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenAlarmSetup");
			// The first toggle turns receiving off: MakeACall becomes 0 and the phone gets
			// SendSetting with no pattern.
			h.Tap(More + "CallSetupManager/receiveSetup", "PushOnOff");
			Assert.Equal(0, PlayerPrefs.GetInt("MakeACall"));
			Assert.Equal("SendSetting", Phone.Calls.Last());
			// Turning it back on sends the current repeat pattern, alarm7 before any choice is
			// made.
			h.Tap(More + "CallSetupManager/receiveSetup", "PushOnOff");
			Assert.Equal(1, PlayerPrefs.GetInt("MakeACall"));
			Assert.Equal("SendSetting alarm7", Phone.Calls.Last());
			h.Tap(More + "CallSetupManager/newsSetup", "PushOnOff");
			Assert.Equal(0, PlayerPrefs.GetInt("PushOnOff"));
			Assert.Contains(More + "CallSetupManager/newsSetup/onOffImage  sprite=i_on_off_1", h.Screen());

			h.Tap(More + "CallSetupManager", "CallRepeat");
			string grid = More + "CallRepeatManager/repeatGrid/";
			// Shell.Tap passes the chosen grid item as the argument of Select. The pattern is
			// stored under its sprite name, and alarm3 is sent.
			Shell.Tap(More + "CallRepeatManager", "Select", grid + "alarm3");
			Assert.Equal("bt_repeat_3", PlayerPrefs.GetString("CallRepeatPattern"));
			Assert.Equal("SendSetting alarm3", Phone.Calls.Last());
			int calls = Phone.Calls.Count;
			// Choosing alarm1 is stored but hands the phone nothing, as the unchanged call count
			// shows.
			Shell.Tap(More + "CallRepeatManager", "Select", grid + "alarm1");
			Assert.Equal("bt_repeat_1", PlayerPrefs.GetString("CallRepeatPattern"));
			Assert.Equal(calls, Phone.Calls.Count);
			h.Tap(More + "CallRepeatManager", "Back");
			// After off and on again the call sent is alarm3, while the kept bt_repeat_1 is what
			// shows checked after the restart.
			Assert.Equal("ok", h.Tap(More + "CallSetupManager/receiveSetup", "PushOnOff"));
			h.Tap(More + "CallSetupManager/receiveSetup", "PushOnOff");
			Assert.Equal("SendSetting alarm3", Phone.Calls.Last());

			h.StartToMain();
			h.OpenMore("OpenAlarmSetup");
			h.Tap(More + "CallSetupManager", "CallRepeat");
			Assert.Contains(grid + "alarm1/checkMark", h.Screen());
		}
	}

	[Fact]
	public void TheMusicSwitchStopsAndStartsTheMusicAndIsKeptAcrossARestart()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			// The background music is the AudioSource on AppManager.
			AudioSource music = Object.FindObjectOfType<AppManager>().GetComponent<AudioSource>();
			Assert.True(music.isPlaying);
			h.OpenMore("OpenSetup");
			// The switch stops it at once and swaps the character sprite to the off image.
			h.Tap(More + "SetupManager/bgmOptionSetup", "BtnOnClick");
			Assert.False(music.isPlaying);
			Assert.Contains("bgmOptionSetup/character  sprite=obj_bgm_off_3", h.Screen());
			h.Tap(More + "SetupManager/pLockOptionSetup", "BtnOnClick");
			Assert.Equal(1, PlayerPrefs.GetInt("pLockOnOff"));

			h.StartToMain();
			// AppManager is looked up again after the restart rather than reusing music. The kept
			// off state leaves it stopped.
			Assert.False(Object.FindObjectOfType<AppManager>().GetComponent<AudioSource>().isPlaying);
			h.OpenMore("OpenSetup");
			Assert.Contains("pLockOptionSetup/character  sprite=obj_lock_on_2", h.Screen());
			h.Tap(More + "SetupManager/bgmOptionSetup", "BtnOnClick");
			Assert.True(Object.FindObjectOfType<AppManager>().GetComponent<AudioSource>().isPlaying);
		}
	}

	[Fact]
	public void KeysPlayFromTheChosenSoundSet()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.Tap("UI Root/MenuManager/MenuKeypad", "Select");
			h.Wait(0.1f);
			const string keypad = "UI Root/KeypadManager";
			// The default sound set is KR, so Key5 plays KR_Key5.
			h.Tap(keypad + "/keypadpanel/Key5", "Select");
			Assert.Contains(keypad + "  [KeypadManager]  playing=KR_Key5", h.Screen());
			// One step left selects Percussion. Keys then play from it, and the keypad shows the
			// Percussion art in place of Phone.
			h.Tap(keypad, "SelectAudioSetLeft");
			h.Tap(keypad + "/keypadpanel/KeySharp", "Select");
			string s = h.Screen();
			Assert.Contains("playing=Percussion_KeySharp", s);
			Assert.Contains(keypad + "/keypadpanel/Percussion", s);
			Assert.DoesNotContain(keypad + "/keypadpanel/Phone", s);
			// Two steps right from Percussion land on Xylophone.
			h.Tap(keypad, "SelectAudioSetRight");
			h.Tap(keypad, "SelectAudioSetRight");
			h.Tap(keypad + "/keypadpanel/Key0", "Select");
			Assert.Contains("playing=Xylophone_Key0", h.Screen());
		}
	}

	[Fact]
	public void LoginGoesThroughTheKidsLockAndThePhoneLogoutAndRegistrationToThePhone()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			h.OpenMore("OpenLoginLogout");
			const string account = More + "AccountManager";
			Assert.Contains(account + "/accountText  sprite=txt_login", h.Screen());
			// With the kids lock off, login calls loadLogin directly, and the More panel is
			// reopened to read the account label again.
			h.Tap(account, "LoginLogout");
			h.Wait(0.1f);
			Assert.True(Phone.LoggedIn);
			Assert.Contains("loadLogin", Phone.Calls);
			h.OpenMore("OpenLoginLogout");
			Assert.Contains(account + "/accountText  sprite=txt_logout", h.Screen());
			h.Tap(account, "LoginLogout");
			Assert.False(Phone.LoggedIn);
			h.Tap(account, "RegistPororoTV");
			Assert.Equal("registPororoTV", Phone.Calls.Last());

			// With the kids lock on, LoginLogout opens the lock popup and holds loadLogin back
			// until the popup's OpenLogIn. The count taken just before separates the new call from
			// earlier ones.
			PlayerPrefs.SetInt("pLockOnOff", 1);
			int calls = Phone.Calls.Count(c => c == "loadLogin");
			h.Tap(account, "LoginLogout");
			const string kidsLock = "UI Root/PopupManager/parentPopup/kidsLockPopup(Clone)";
			Assert.Contains(kidsLock + "  [KidslockManager]", h.Screen());
			Assert.Equal(calls, Phone.Calls.Count(c => c == "loadLogin"));
			h.Tap(kidsLock, "OpenLogIn");
			Assert.Equal(calls + 1, Phone.Calls.Count(c => c == "loadLogin"));
			Assert.True(Phone.LoggedIn);
		}
	}

	[Fact]
	public void PushIsRegisteredWithTheServerOnce()
	{
		using (Harness h = new Harness()) {
			h.StartToMain();
			PopupManager popups = Object.FindObjectOfType<PopupManager>();
			Assert.True(h.Until(() => popups.OpenedPopupCount > 0, 10));
			for (int i = 0; i < 5 && popups.OpenedPopupCount > 0; i++) h.Back();
			// Registration happens after start, so its flag is polled. Exactly one RegPush is
			// recorded and push stays on.
			Assert.True(h.Until(() => PlayerPrefs.GetInt("pushRegist") == 1, 10));
			Assert.Equal(1, Phone.Calls.Count(c => c == "RegPush"));
			Assert.Equal(1, PlayerPrefs.GetInt("PushOnOff"));

			h.StartToMain();
			popups = Object.FindObjectOfType<PopupManager>();
			// Just after the second start no popup may be counted yet, so i == 0 forces at least
			// one Back.
			for (int i = 0; i < 5 && (popups.OpenedPopupCount > 0 || i == 0); i++) h.Back();
			h.Wait(2);
			// The first start's RegPush must be absent here, so the calls start empty at this
			// restart, and with pushRegist already 1 no new registration is sent.
			Assert.DoesNotContain("RegPush", Phone.Calls);
		}
	}
}
