/*
 * Waits a frame at a time until AppData.Instance.LocaleInfo is non-empty, then shows the sprite
 * "title_<locale>" from Atlas/Intro2, with SG mapped to EN.
 */
using UnityEngine;
using System.Collections;

public class IntroText : MonoBehaviour {

	public UISprite textIntro;

	IEnumerator Start() {
		while (AppData.Instance.LocaleInfo == string.Empty)
		{
			yield return null;
		}
		textIntro = GetComponent<UISprite>();
		textIntro.atlas = Resources.Load<UIAtlas>("Atlas/Intro2");

		string LocaleInfo = AppData.Instance.LocaleInfo;
		if(LocaleInfo == "SG"){
			LocaleInfo = "EN";
		}
        textIntro.spriteName = "title_" + LocaleInfo;
		Debug.Log("introText  : "+textIntro.spriteName);
	}
}
