/*
 * Sets the background sprite of the FAQ "more" button from the Alarm atlas whenever it is enabled.
 */
using UnityEngine;

public class FAQMore : MonoBehaviour {
	public UISprite background;

	void OnEnable()
    {
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), background, "bt_more_faq");
    }
}
