using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using pororo;

public class InitAnimator : MonoBehaviour {
	/// <summary>
	/// Grows the sprite width by 5 each frame and resets it to 0 after 960 has been shown, so one
	/// cycle from 5 to 960 takes 192 frames.
	/// </summary>
	IEnumerator Start () {
		UISprite sprite = this.GetComponent<UISprite> ();
		while (true) {
			sprite.width += 5;
			yield return null;
			if (sprite.width >= 960) {
				sprite.width = 0;
			}
		}
	}
}
