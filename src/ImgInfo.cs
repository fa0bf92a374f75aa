/*
 * Lazily created singleton holding image-related setting strings and two id-keyed lookup
 * dictionaries, where a missing key yields an empty string instead of an exception.
 */
using System.Collections.Generic;

public class ImgInfo {
	private static ImgInfo inst = null;
	public static ImgInfo Instance {
		get {
			if (inst == null) {
				inst = new ImgInfo ();
			}
			return inst;
		}
	}

	public string review_message = string.Empty;
	public string restore_button = string.Empty;
	public string image_asset_bundle = string.Empty;
	public string exit_event_popup = string.Empty;
	public string subs_event_popup = string.Empty;
	public string subs_event_popup_2 = string.Empty;
	public string free_coin_message = string.Empty;

	private Dictionary<string, string> cacheImageDic = new Dictionary<string, string>();

	private Dictionary<string, string> imageDics = new Dictionary<string, string>();

	public void SetPurchaseDisableDic(Dictionary<string, string> dictionary){
		// Keeps the caller's dictionary itself, so later changes to it show up in lookups; passing
		// null makes the next lookup throw.
		imageDics = dictionary;
	}

	public string GetPurchaseDisableImage(string id){
		if (!imageDics.ContainsKey (id)) {
			return string.Empty;
		}

		return imageDics [id];
	}

	public void SetChangableCacheImageDic(Dictionary<string, string> dictionary){
		cacheImageDic = dictionary;
	}

	public string GetChangableCacheImage(string key){

		if (!cacheImageDic.ContainsKey (key)) {
			return string.Empty;
		}

		return cacheImageDic [key];
	}
}
