/*
 * Fetches the in-app product API each time the list is enabled and adds one tile built from the
 * reply. It passes itself to the tile so that taps reach the owning popup.
 */
using UnityEngine;
public class TimeAttackList : MonoBehaviour {
	public UIGrid timeAttackPopupGrid;
	public GameObject timeAttackItem;

	private TimeAttackPopup timeAttackPopup;
	private JSONObject json;

	public void SetInfos(TimeAttackPopup timeAttackPopup) 
	{
		this.timeAttackPopup = timeAttackPopup;
	}
	void OnEnable() {
		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiInAppProduct(), false, delegate(string value) {
			// An "error" or empty reply adds no tile; the log below may then print a reply parsed
			// on an earlier enable.
			if(value == "error" || value == string.Empty){
			}else{
				json = new JSONObject(value);

				GameObject go = NGUITools.AddChild (timeAttackPopupGrid.gameObject, timeAttackItem);

				go.GetComponent<TimeAttackItem>().SetInfos(this, new TimeAttackPopupItem(json));
			}
			if (json != null) {
				Debug.Log(json.ToString());
			}
		});
	}
	
	public void SelectTimePurchase(TimeAttackPopupItem timeAttackPopupItem) {
		timeAttackPopup.SelectTimePurchase(timeAttackPopupItem);
	}
}
