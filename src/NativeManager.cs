/*
 * Receives string messages from native platform code and forwards each one to the matching app,
 * intro, download or push manager. Instance returns the single copy found in the scene, or creates
 * one on first access. Native popups report their result by setting popupReturnType.
 * GetPopupReturnType hands that result out once and resets it to None, so callers poll it.
 */
using System;
using UnityEngine;
using LitJson;
public class NativeManager : MonoBehaviour {

	private static NativeManager _instance;
	
	public AppManager appManager;
	public IntroManager introManager;
	
	PopupReturnType popupReturnType = PopupReturnType.None;
	
	public static NativeManager Instance
	{
		get
		{
			// An existing scene object is looked up first; a new GameObject is created only when
			// none is found.
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(NativeManager)) as NativeManager;
				
				if(_instance == null)
				{
					GameObject go = new GameObject("NativeManager");
					_instance = go.AddComponent<NativeManager>();
				}
			}
			
			return _instance;
		}
	}

	public void ZipEnd(string result) {
		Debug.Log ("Native ZipEnd");
		if (appManager == null) {
			appManager = GetComponent<AppManager>();
		}

		if (appManager == null) {
			return;
		}

		Util.Log (result);
		// The result is read as a leading "T" for success and an id in the third '%'-separated
		// field. For example, "T%x%42" gives success with id "42".
		bool success = result.Substring(0, 1) == "T";
		string id = result.Split('%')[2];
		appManager.ZipEnd(success, id);
	}

	public void CommunicationTest(String s) {
		Util.Log ("CommunicationTest Success!! " + s);
	}

	void OnCall(string callType)
	{
		appManager.ReceiveCallFriend(callType);
	}

	public void OnSuccessPayment(String s) {
		appManager.OnSuccessPayment (s);
	}

	void AlarmButtonRefresh(String s) {
		
	}
	
	void OnQuitVideo(String regId)
	{
		appManager.OnQuitVideo();
	}
	
	void RegPushServer(String regId)
	{
		PushManager.Instance.RegPushServer(regId);
	}

	void WallOff(string s)
	{
		appManager.WallOff();
	}
	
	void KakaoReturn(string s)
	{
		
	}
	
	void LoginSuccess(String s)
	{  
		introManager.LoginSuccess();
	}
	
	void SendPurchaseLog(string flag) {
		appManager.SendPurchaseLog ("1");
	}
	
	void LoginSuccessForPurchase(String s)
	{
		appManager.OpenKidsLockForSDK();
	}
	
	
	public void NativePopupOk(string s) {
		popupReturnType = PopupReturnType.Ok;
	}
	
	void NativePopupCancel(string s) {
		popupReturnType = PopupReturnType.Cancel;
	}
	
	public PopupReturnType GetPopupReturnType() {
		// The read resets the value, so a second call after one Ok returns None.
		PopupReturnType returnValue = popupReturnType;
		popupReturnType = PopupReturnType.None;
		return returnValue;
	}
	
	public void PurchaseRestore(String receipt)
	{
		// Restores go to the intro screen while it is assigned, and otherwise to the app manager.
		if (introManager == null) appManager.PurchaseRestore(receipt); else
		introManager.PurchaseRestore(receipt);
	}

	public void LoginSuccessForIOS()
	{
		appManager.LoginSuccessForIOS();
	}
	
	public void NoUseIcloudEnd(String s)
	{
		appManager.NoUseIcloudEnd(s);
	}
	
	
	public void OnSuccessCancelSubs()
	{
		appManager.OnSuccessCancelSubs();
	}

	public void DownloadComplete(string path) {
		Debug.Log ("UNITY DownComplete");
	}

	public void DownloadProgress(string i) {
		// Progress arrives as text and is parsed to an int; text that is not numeric makes
		// int.Parse throw FormatException.
		DownloadManager.Instance.DownloadProgress (int.Parse (i));
	}

	public void DownloadCancel() {

	}

	public void DownloadFail() {
		DownloadManager.Instance.NativeDownloadFail();
	}

	public void DownloadSuccess(string filename) {
		DownloadManager.Instance.NativeDownloadSuccess(filename);
	}


	public void PurchaseCancel() {
		appManager.PurchaseCancel ();
	}

	public void AngelPlayerEnd() {
		appManager.AngelPlayerHangUp();
		Debug.LogError ("AngelPlayerEnd");
	}
}
