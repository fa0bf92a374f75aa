/*
 * Bottom tab bar: selecting a tab highlights it and forwards the chosen MenuButton to the
 * AppManager. SetAppManager must be called before Select. preM remembers the last selection so
 * that DownCancelSelect can restore its highlight.
 */
using UnityEngine;

public class MenuManager : Toggle {
	private AppManager manager;
	public UISprite contactsBg;
	public UISprite keypadBg;
	public UISprite moreBg;

	private MonoBehaviour preM;

	public MenuManager() {

	}
	public override void Select(MonoBehaviour m) {
		BgSelect (m);
		preM = m;
		manager.MenuSelect (m.GetComponent<MenuButton> ());
	}

	public void SetAppManager(AppManager manager) {
		this.manager = manager;
	}

	/// <summary>
	/// Re-applies the highlight for preM, the tab Select last chose.
	/// </summary>
	public void DownCancelSelect() {
		BgSelect (preM);
	}

	/// <summary>
	/// Hides all three highlights first, so at most one shows. A tab whose menuType is none of the
	/// three leaves all of them hidden, and m must carry a MenuButton.
	/// </summary>
	public void BgSelect(MonoBehaviour m) {
		NGUITools.SetActive (contactsBg.gameObject, false);
		NGUITools.SetActive (keypadBg.gameObject, false);
		NGUITools.SetActive (moreBg.gameObject, false);

		UIAtlas effectDialogueAtlas = Resources.Load<UIAtlas> ("Atlas/Main");
		if (m.GetComponent<MenuButton> ().menuType == MenuType.Contacts) {
			Util.SetSprite (effectDialogueAtlas, contactsBg, "effect_tab_dialogue");
			NGUITools.SetActive (contactsBg.gameObject, true);
		} else if (m.GetComponent<MenuButton> ().menuType == MenuType.Keypad) {
			Util.SetSprite (effectDialogueAtlas, keypadBg, "effect_tab_keypad");
			NGUITools.SetActive (keypadBg.gameObject, true);
		} else if (m.GetComponent<MenuButton> ().menuType == MenuType.More) {
			Util.SetSprite (effectDialogueAtlas, moreBg, "effect_tab_settings");
			NGUITools.SetActive (moreBg.gameObject, true);
		}
	}
}
