/*
 * Main screen panel that reacts to call events passed down through the base panel manager.
 * PororoCall shows the call character sprite and hides the background, PickUp hides the character,
 * and HangUp restores the background. SetAppManager also passes the app manager on to the menu.
 */
using UnityEngine;

public class MainUIManager : BasePanelManager {
	public GameObject background;
	public UISprite callCharacter;

	public AudioClip[] charAudioClips;
	public MenuManager	menuManager;
	public FreePointCharge freePointCharge;

	public MainUIManager() {
	}

	public override void PororoCall(CTPororoPhone character) {

		Util.SetActive (callCharacter, true);
		callCharacter.spriteName = GetCharacterSprite (character.Id);

		AudioPlay(character.Id);
		background.SetActive(false);
	}

	private void AudioPlay(string id) {

	}

	/// <summary>
	/// Every id maps to "list_1".
	/// </summary>
	private string GetCharacterSprite(string id) {
		switch (id) {
		default:
			return "list_1";
		}
	}

	public override void PickUp() {
		Util.SetActive (callCharacter, false);
	}

	public override void HangUp(MenuType menuType) {
		background.SetActive (true);
	}

	public override void SetAppManager(AppManager appManager) {
		base.SetAppManager (appManager);
		menuManager.SetAppManager (appManager);
	}

	public override void OpenMenu(MenuType menuType) {
	}

	public void OpenRecommendPopup() {
		appManager.OpenRecommendPopup ();
	}
}
