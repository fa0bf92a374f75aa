/*
 * Tab group. Awake registers itself with each sprite's TabItem, then after one frame loads each
 * tab background from Atlas/Contents by MenuButton.menuType. Selecting a tab appends tail to the
 * chosen sprite's name and strips tail from the others. With depthAdjust set, the chosen tab is
 * drawn at depth 172 over the others at 171.
 */
using UnityEngine;
using System.Collections;

public class Toggle : MonoBehaviour {

	public UISprite[] sprites;
	public string tail;
	public bool depthAdjust;
	
	void Awake(){
		foreach(UISprite sprite in sprites)
		{
			sprite.GetComponent<TabItem>().SetManager(this);
		}
		StartCoroutine(SetAtlasImage());
	}
	
	protected virtual void ToggleOnOff(UISprite sprite)
	{
		foreach(UISprite i in sprites)
		{
			if(sprite == i)
			{
				// The IndexOf check stops a repeated select from appending twice; with tail "_on",
				// selecting "tab" twice still gives "tab_on".
				if(i.spriteName.IndexOf(tail) < 0)
				{
					i.spriteName = i.spriteName + tail;
				}
				if(depthAdjust) i.depth = 172;
			}
			else 
			{
				// Replace removes every occurrence of tail anywhere in the name, not just a
				// suffix.
				i.spriteName = i.spriteName.Replace(tail, string.Empty);
				if(depthAdjust) i.depth = 171;
			}
		}
	}
	
	public virtual void Select(MonoBehaviour m)
	{
		ToggleOnOff(m.GetComponent<UISprite>());
	}
	
	IEnumerator SetAtlasImage(){
		yield return null;
		foreach(UISprite sprite in sprites)
		{
			MenuButton mb = sprite.GetComponent<MenuButton>();
			UISprite bg = sprite.GetComponent<MenuButton>().background;
			bg.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
			if(mb.menuType == MenuType.Contacts){
				bg.spriteName = "bt_tab_dialogue";
			}else if(mb.menuType == MenuType.Keypad){
				bg.spriteName = "bt_tab_keypad";
			}else if(mb.menuType == MenuType.More){
				bg.spriteName = "bt_tab_settings";
			}
			bg.MakePixelPerfect();
		}
	}
}
