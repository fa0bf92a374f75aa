/*
 * Title bar shared by several settings screens. OnEnable resets the mode to Normal and picks the
 * title sprites by the name of the parents object. Back and EditProcess reach that object only
 * through SendMessage. EditProcess steps a small state machine, sending the matching message and
 * updating the edit button sprite. SetDeleteMode and SetNormalMode let the parent set the mode
 * from outside.
 */
using UnityEngine;

public class TopTitle : MonoBehaviour {

	enum EditMode {
		Normal, Edit, Cancel, Delete
	}
	
	public UISprite editButton;
	public UISprite title;
	public UISprite backBtn;
	public UISprite titleText;
	
	EditMode editMode;
	public GameObject parents;
	
	void OnEnable(){
		editMode = EditMode.Normal;
		
		SetImage();
	}
	
	void Back(){
		// SendMessage expects a receiver by default, so the parent object needs a Back method.
		if(parents != null) parents.SendMessage("Back");
	}
	
	void EditProcess(){
		// During a download the tap is refused with a message, and the mode and sprite stay as
		// they were.
		if(DownloadManager.Instance.IsDownloading())
		{
			ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.DOWNLOAD_WARNING);
			return;
		}
		
		// Tracing taps: Normal goes to Cancel (SetEditMode, sprite bt_cancel), and a second tap
		// goes to Edit (SetNormalMode, sprite bt_edit_vod). A third tap returns to Cancel.
		if(editMode == EditMode.Normal){
			editMode = EditMode.Cancel;
			parents.SendMessage("SetEditMode");
		}else if(editMode == EditMode.Edit){
			editMode = EditMode.Cancel;
			parents.SendMessage("SetEditMode");
		}else if(editMode == EditMode.Cancel){
			editMode = EditMode.Edit;
			parents.SendMessage("SetNormalMode");
		}else if(editMode == EditMode.Delete){
			editMode = EditMode.Edit;
			parents.SendMessage("SetEditDeleteMode");
		}
		SetEditSprite();
	}
	
	/// <summary>
	/// From Delete, the next tap sends SetEditDeleteMode and moves to Edit.
	/// </summary>
	public void SetDeleteMode(bool isDeleteMode){
		editMode = isDeleteMode?EditMode.Delete:EditMode.Edit;
		SetEditSprite();
	}
	
	public void SetNormalMode(){
		editMode = EditMode.Normal;
		editButton.spriteName = "bt_edit_vod";
	}
	
	void SetEditSprite(){
		Debug.Log(editMode);
		if(editMode == EditMode.Normal){
			editButton.spriteName = "bt_edit_vod";
		}else if(editMode == EditMode.Edit){
			editButton.spriteName = "bt_edit_vod";
		}else if(editMode == EditMode.Cancel){
			editButton.spriteName = "bt_cancel";
		}else if(editMode == EditMode.Delete){
			editButton.spriteName = "bt_del";
		}
	}
	
	void SetImage(){
		// parents is read without a null check, so it must be assigned before the object is
		// enabled.
		Debug.Log("Title Parents Name : "+ parents.name);
		
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/EnvSetting"), title, "title_bg");
	
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), backBtn, "bt_back");

		// Matching is on the exact GameObject name, so renaming a parent object, or using a name
		// not listed, leaves titleText as it was.
		if(parents.name == "Account"){
			Util.SetSprite(AtlasConfig.Instance.AsAlarm, titleText, "title_account");
		}else if(parents.name == "AlarmSetup"){
			Util.SetSprite(AtlasConfig.Instance.AsAlarm, titleText, "title_alarm_1");
		}else if(parents.name == "AlarmType"){
			Util.SetSprite(AtlasConfig.Instance.AsAlarm, titleText, "title_alarm_3");
		}else if(parents.name == "AlarmAdd"){
			Util.SetSprite(AtlasConfig.Instance.AsAlarm, titleText, "title_alarm_2");
			Util.SetSprite(AtlasConfig.Instance.AsAlarm, editButton, "bt_alarm_save");
	
		}else if(parents.name == "FAQ"){
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Alarm"), titleText, "title_faq");
		}else if(parents.name == "Notice"){
			Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, titleText, "title_notice");
			
		}else if(parents.name == "More"){
			// Only the More screen hides the back button, and nothing in this class shows it
			// again.
			NGUITools.SetActive(backBtn.gameObject, false);
			Util.SetSprite(AtlasConfig.Instance.AsAlarm, titleText, "title_settings");
		}else if(parents.name == "Setup"){
			Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, titleText, "title_set");
		}else if(parents.name == "ContentsManagement"){
			Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, titleText, "title_contents");
		}else if(parents.name == "Event"){
			Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, titleText, "title_event_zone");
		}
	}
}
