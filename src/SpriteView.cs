/*
 * Copies either a sprite's atlas and name or a texture onto this view's own widgets and hides the
 * other widget; a non-null sprite argument wins, and the texture argument is then ignored.
 */
using UnityEngine;

public class SpriteView : MonoBehaviour {

	public UISprite sprite;
	public UITexture texture;
	public UILabel label;
	
	public void SetInfos(UISprite sprite, UITexture texture)
	{
		if(sprite != null)
		{
			this.sprite.atlas = sprite.atlas;
			this.sprite.spriteName = sprite.spriteName;
			Util.SetActive(this.texture, false);
		}
		else
		{
			this.texture.mainTexture = texture.mainTexture;
			this.texture.MakePixelPerfect();
			Util.SetActive(this.sprite, false);
		}
	}
}
