/*
 * The premium badge for a content row. SetTag shows the premium icon at a fixed offset only when
 * Callpoint is 10; any other value leaves the sprite untouched.
 */
using UnityEngine;

public class AlarmTypeItemTag : MonoBehaviour 
{
	private CTPororoPhone contents;
	public UISprite itemTag;

	public void SetTag(CTPororoPhone contents)
	{
		this.contents = contents;
		Debug.Log("ALARAMCONTENTS : " + contents.Id + " : " + contents.Callpoint);
		if(contents.Callpoint == 10)
		{
			itemTag.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
			itemTag.spriteName = "ico_premium";
			itemTag.transform.localPosition = new Vector3(-210, -193, 0);
			itemTag.MakePixelPerfect();
		}
	}
	
	private void DestroyObject(bool isTagDestroy)
	{
		if(isTagDestroy)
		{
			if(itemTag != null)
			{
				Destroy(itemTag.gameObject);
			}
		}
		
		Resources.UnloadUnusedAssets();
	}
}
