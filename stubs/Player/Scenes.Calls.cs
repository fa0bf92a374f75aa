// Stand-in for the Main scene's call objects: the sound and call-background objects, the lyrics viewer, the popup
// after a call.
using UnityEngine;

public static partial class Scenes
{
	static partial void MainCalls(GameObject root, AppManager app)
	{
		SoundManager sound = root.GetComponentInChildren<SoundManager>();
		sound.gameObject.AddComponent<AudioSource>();
		app.gameObject.AddComponent<LyricsViewer>();
		app.callTexture = Obj("callTexture", app.gameObject, false);
		app.callTexture.AddComponent<Renderer>();
		// The popup after a call: its purchase button is an NGUI button (a collider).
		GameObject subs = Engine.Prefab<SubsEventPopup>("subsEventPopup");
		subs.GetComponent<SubsEventPopup>().purchaseButton = Make<UISprite>("purchaseButton", subs);
		subs.GetComponent<SubsEventPopup>().purchaseButton.gameObject.AddComponent<Collider>();
		root.GetComponentInChildren<PopupManager>().subsEventPopup = subs;
	}
}
