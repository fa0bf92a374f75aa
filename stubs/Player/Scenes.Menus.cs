// Stand-in for the Main scene's tabs, alarms, call settings, options and keypad: the objects, lists and shared
// references a scene file would hold for them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void MainMenus(GameObject root, AppManager app)
	{
		// Tabs: each button is a sprite the toggle lists.
		MenuManager menu = root.GetComponentInChildren<MenuManager>();
		List<UISprite> tabs = new List<UISprite>();
		foreach (MenuButton b in menu.GetComponentsInChildren<MenuButton>(true)) tabs.Add(b.gameObject.AddComponent<UISprite>());
		menu.sprites = tabs.ToArray();

		// The music loops; menu voices and the default key sounds hang under the locale's child.
		app.GetComponent<AudioSource>().loop = true;
		for (int i = 0; i < app.bgmList.Count; i++) app.bgmList[i].name = "bgm_xmas_" + i;
		SoundManager sound = root.GetComponentInChildren<SoundManager>();
		foreach (string locale in new[] { "KR", "EN", "JP", "CN" }) {
			GameObject l = Obj(locale, sound.gameObject);
			l.AddComponent<HellySound>().SoundList = Clips(locale + "_", Enum.GetNames(typeof(CharacterSound.SoundType)));
			l.AddComponent<KeySoundList>().soundList = Clips(locale + "_", Enum.GetNames(typeof(KeypadButton)));
		}

		// Keypad: twelve keys and one sound set and background per KeypadSoundType, in that order.
		KeypadManager keypad = root.GetComponentsInChildren<KeypadManager>(true)[0];
		keypad.gameObject.AddComponent<AudioSource>();
		KeypadPanel panel = Make<KeypadPanel>("keypadpanel", keypad.gameObject);
		keypad.keypadpanel = panel;
		foreach (KeypadButton k in Enum.GetValues(typeof(KeypadButton))) {
			KeyNumber key = Make<KeyNumber>(k.ToString(), panel.gameObject);
			key.keypadButton = k;
		}
		panel.keyList = new List<KeyNumber>(panel.GetComponentsInChildren<KeyNumber>(true));
		panel.soundList = new List<KeySoundList>();
		panel.setterList = new List<KeypadSetter>();
		foreach (KeypadSoundType s in Enum.GetValues(typeof(KeypadSoundType))) {
			GameObject set = Obj(s.ToString(), panel.gameObject);
			set.AddComponent<UITexture>();
			KeypadSetter setter = set.AddComponent<KeypadSetter>();
			setter.SoundType = s;
			panel.setterList.Add(setter);
			KeySoundList list = set.AddComponent<KeySoundList>();
			list.soundList = Clips(s + "_", Enum.GetNames(typeof(KeypadButton)));
			panel.soundList.Add(list);
		}

		// Alarms: the list, its editor and the time and day buttons share their sprites and grid.
		AlarmSetup alarms = root.GetComponentsInChildren<AlarmSetup>(true)[0];
		AlarmAdd add = root.GetComponentsInChildren<AlarmAdd>(true)[0];
		alarms.alarmAdd = add;
		alarms.grid = Make<UIGrid>("grid", alarms.gameObject);
		add.alarmSetupGrid = alarms.grid;
		AlarmItem item = Engine.Prefab<AlarmItem>("alarmItem").GetComponent<AlarmItem>();
		item.EditButton = Make<UISprite>("EditButton", item.gameObject, false).gameObject;
		item.DeleteButton = Make<UISprite>("DeleteButton", item.gameObject, false).gameObject;
		alarms.alarmItem = add.alarmItem = item.gameObject;
		AlarmTimeItem time = Make<AlarmTimeItem>("alarmTimeItem", add.gameObject);
		add.alarmTimeItem = time;
		time.ampmSprite = add.amPm = Make<UISprite>("amPm", time.gameObject);
		time.hoursSprite = add.hoursSprite = Make<UISprite>("hours", time.gameObject);
		time.minutesSprite = add.minutesSprite = Make<UISprite>("minutes", time.gameObject);
		add.week = new List<AlarmWeekItem>();
		foreach (WeekType w in new[] { WeekType.MON, WeekType.TUE, WeekType.WED, WeekType.THU, WeekType.FRI, WeekType.SAT, WeekType.SUN }) {
			AlarmWeekItem day = Make<AlarmWeekItem>(w.ToString(), add.gameObject);
			day.weekType = w;
			day.gameObject.AddComponent<UISprite>().spriteName = "bt_week_" + w.ToString().ToLower();
			add.week.Add(day);
		}

		// Call repeat patterns: one button per pattern under the grid.
		CallRepeatManager repeat = root.GetComponentsInChildren<CallRepeatManager>(true)[0];
		repeat.repeatGrid = Obj("repeatGrid", repeat.gameObject).transform;
		foreach (CallRepeatType t in Enum.GetValues(typeof(CallRepeatType))) {
			GameObject b = Obj(t.ToString(), repeat.repeatGrid.gameObject);
			b.AddComponent<UISprite>().spriteName = "bt_repeat_" + ((int)t + 1) + "_on";
			CallRepeatButton rb = b.AddComponent<CallRepeatButton>();
			rb.repeatType = t;
			rb.repeatMinute = (int)t * 5;
		}
	}

	static List<AudioClip> Clips(string prefix, string[] names)
	{
		List<AudioClip> clips = new List<AudioClip>();
		foreach (string n in names) clips.Add(new AudioClip { name = prefix + n, length = 1 });
		return clips;
	}
}
