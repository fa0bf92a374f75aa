/*
 * List row for a recent call: it takes the entry keyed Count - 1, sets a fixed character sprite
 * and picks the call icon from the entry's assetType read as a MenuType.
 */
using UnityEngine;
using System.Collections.Generic;

using pororo;

public class RecentItem : MonoBehaviour {
	public UISprite character;
	public UISprite callIcon;
	public UISprite contentsType;
	public UISprite contentsBg;
	public UILabel label;
	private int idx;
	private RecentManager manager;
	private string characterName;
	
	public void SetInfos (RecentManager manager, int idx, Dictionary<int, AniItemInfo> recInfos) {
		this.idx = idx;
		this.manager = manager;
		// Looks up key Count - 1, so three entries read key 2; an empty dictionary or a missing
		// key throws KeyNotFoundException.
		AniItemInfo ai = recInfos[recInfos.Count - 1];
		this.characterName = ai.assetPath;
		this.character.spriteName = GetCharacterSprite ();
		this.callIcon.spriteName = GetCallIcon ((MenuType)ai.assetType);

		Util.SetActive (contentsType, false);
		Util.SetActive (contentsBg, false);
		Util.SetActive (label, false);
	}
	
	private string GetCharacterSprite () {
		return "list_1";
	}
	
	private string GetCallIcon (MenuType menuType) {
		if (menuType == MenuType.Contacts) {
			return "recent_i_1";
		}
		return "recent_i_2";
	}
}
