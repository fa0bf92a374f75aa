/*
 * Base page of the purchase popup. OpenSubMenu shows the page only when its configured type
 * matches the requested one. On the first open with usable JSON, it walks the JSON list, keeps
 * entries whose type equals uiKey and that have an image, and loads each image into the next
 * UITexture in textureList. Purchase checks an item and passes its packed info to the owning
 * MainPurchasePopup, which SetPurchaseManager has to supply first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPurchaseSubMenu : MonoBehaviour
{
	public MainPurchaseType mainPurchaseType;

	public string uiKey;

    public List<UITexture> textureList;
    public UITexture background;
    public string backgroundName;
	
	protected bool isActive;
	protected bool dataloadSuccess;
	
	protected MainPurchasePopup mainPurchasePopup;
	
	protected List<MainPurchaseItem> itemList = new List<MainPurchaseItem>();
	
	public void SetPurchaseManager (MainPurchasePopup mainPurchasePopup)
	{
		this.mainPurchasePopup = mainPurchasePopup;
	}
	
	public virtual void OpenSubMenu (MainPurchaseType mainPurchaseType, JSONObject json)
	{
		isActive = (this.mainPurchaseType == mainPurchaseType);

		gameObject.SetActive (isActive);

		if (!isActive)
			return;

		// After one complete load, reopening the page skips the coroutine, so itemList is not
		// filled a second time.
		if (dataloadSuccess)
			return;

		if (json == null)
			return;

		// A JSON object whose text form is "Null" is treated the same as a missing one.
		if (json.ToString () == "Null")
			return;

		StartCoroutine (SetIcon (json));
	}

	IEnumerator SetIcon (JSONObject json)
	{
		int idx=0;
		int pre=0;

		foreach (JSONObject subJson in json.list) {
			if (uiKey != Util.ToStringJSon (subJson, "type"))
				continue;

			if (Util.ToStringJSon(subJson, "image") == string.Empty)
				continue;


			itemList.Add (new MainPurchaseItem (subJson));
			
			// idx is captured by the callback and advanced only inside it, so the n-th matching
			// entry fills textureList[n]. textureList needs at least as many slots as there are
			// matching entries.
			Util.GetCacheImage(Util.ToStringJSon(subJson, "image"), (value) => {
				UITexture ut = textureList[idx];
				if (ut.hasDynamicMaterial){
					NGUITools.Destroy(ut.mainTexture);
				}
				ut.mainTexture = value;
				Util.SetImage(ut);
				ut.MakePixelPerfect();
				Util.SetActive(ut, true);
				idx++;
			});

			// The coroutine waits frame by frame until the callback has advanced idx, so images
			// load one at a time and in list order.
			while (idx == pre)
				yield return null;
			
			pre++;
		}
		
		dataloadSuccess = true;

		yield break;
	}

    protected void SetBackground()
    {
        Util.GetCacheImage(backgroundName+".png", (value) =>
        {
            background.mainTexture = value;

            Util.SetImage(background);
            background.MakePixelPerfect();
        });
    }
	
	
	private void Purchase (int idx)
	{
		
	}
	
	public void Purchase (MainPurchaseItem mainPurchaseItem)
	{
		
		if (mainPurchaseItem == null)
			throw new System.Exception ("Purchase Item is null!! - item idx : " + mainPurchaseItem);

		string inAppId = mainPurchaseItem.InAppId;

		if (inAppId == null || inAppId == string.Empty)
			throw new System.Exception ("Purchase InAppId is null!! - item idx : " + inAppId);

		Util.Log (mainPurchaseItem.ToString ());

		// Only entries whose SubsType is exactly "SUBS" are sent as subscriptions.
		mainPurchasePopup.PurchaseItem (mainPurchaseItem.GetPurchaseInfo (), mainPurchaseItem.SubsType == "SUBS");
	}
	
	public virtual void PurchaseMenu (MainPurchaseItem mainPurchaseItem)
	{
		Purchase (mainPurchaseItem);
	}
	
	public void DetailView (MainPurchaseType purchaseType)
	{
		mainPurchasePopup.SelectTap (purchaseType);
	}
}
