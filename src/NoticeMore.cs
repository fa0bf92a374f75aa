using UnityEngine;

/// <summary>
/// Sets the "more notice" button sprite whenever the button is enabled.
/// </summary>
public class NoticeMore : MonoBehaviour {
	public UISprite background;

	void OnEnable()
    {
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), background, "bt_more_notice");
    }
}
