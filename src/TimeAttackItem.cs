/*
 * One tile in the time attack list: it loads the item's image from cache into its texture and
 * passes a tap back to the list together with its item.
 */
using UnityEngine;
public class TimeAttackItem : MonoBehaviour {
	public UITexture texture;

	private TimeAttackList timeAttackList;
	private TimeAttackPopupItem timeAttackPopupItem;

	public void SetInfos(TimeAttackList timeAttackList, TimeAttackPopupItem timeAttackPopupItem) 
	{
		this.timeAttackList = timeAttackList;
		this.timeAttackPopupItem = timeAttackPopupItem;


		Util.GetCacheImage(timeAttackPopupItem.Image, delegate(Texture value) {
			// A dynamic texture is destroyed before it is replaced, so the old one is freed first.
			if(texture.hasDynamicMaterial) {
				NGUITools.Destroy(texture.mainTexture);
			}
			texture.mainTexture = value;
			Util.SetImage(texture);
			texture.MakePixelPerfect();
			Util.SetActive(texture, true);
		});

	}
	private void SelectTimePurchase() {
		timeAttackList.SelectTimePurchase(timeAttackPopupItem);
	}
}
