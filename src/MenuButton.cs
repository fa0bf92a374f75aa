/*
 * Tab item that records which menu it opens, plus its two background sprites.
 */
using UnityEngine;

public class MenuButton : TabItem {
	public MenuType menuType;
	public UISprite background;
	public UISprite backgroundEffect;

	public MenuButton() {

	}
}
