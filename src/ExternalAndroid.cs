/*
 * Android version of the external calls. The constructor fetches the current Unity player activity
 * through JNI, and each override calls a Java method by name on it. It passes the argument, or
 * string.Empty where the Java side needs no real input, and some overrides first run the
 * ExternalUnity base version. Names are matched by exact string in mixed case, so a mismatch with
 * the Java side shows only at run time.
 */
using UnityEngine;

public class ExternalAndroid : ExternalUnity 
{
	AndroidJavaObject jo;
	
	public ExternalAndroid()
	{		
		AndroidJavaClass jc = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" );
		// Every call below goes through this one activity reference, taken once when
		// ExternalInterface builds this object.
		jo = jc.GetStatic<AndroidJavaObject>( "currentActivity" );
	}
	
	public override void ShowVideo(string path)
	{
		base.ShowVideo(path);

		jo.Call( "ShowVideo", path);
	}
	
	public override void ShowMessage(string message)
	{
		base.ShowMessage(message);
		
		jo.Call("ShowMessage", message);
	}
	
	public override void ShowNotice(string address)
	{
		jo.Call("ShowNotice", address);
	}
	
	public override void Purchase(string inAppId)
	{
		jo.Call("Payment", inAppId);
	}
	
	public override string GetVersion()
	{
		// AndroidJavaObject chooses the Java method signature from the argument types. So every
		// call that passes string.Empty needs a Java method with one String parameter.
		return jo.Call<string>( "GetVersion", string.Empty );
	}
	
	public override string GetMarket()
	{
		Util.Log("ExternalAndroid : GetMarket");
		return jo.Call<string>( "GetMarket", string.Empty );
	}
	
	public override string GetGlobalId()
	{
		Util.Log("ExternalAndroid : GetGlobalId");
		return jo.Call<string>("GetGlobalId",string.Empty);
	}
	
	public override string GetDeviceId()
	{		
		return jo.Call<string>( "GetDeviceID", string.Empty );
	}
	
	public override void RegPush()
	{		
		Util.Log("RegPush : RegPush");
		jo.Call("RegPush",string.Empty);
	}
	
	public override void EscapeKeyDown()
	{
		jo.Call("EscapeKeyDown",string.Empty);
	}

	public override void CallRepeatSetup(string sendId)
	{
		base.CallRepeatSetup(sendId);
		
		jo.Call( "SendSetting", sendId);
	}	

	public override string GetCallType()
	{
		Util.Log("ExternalAndroid : GetCallType");
		return jo.Call<string>( "GetCallType", string.Empty );
	}
	
	public override void GoMarketLink(string link)
	{
		Util.Log("GoMarketLink : "+link);
		jo.Call( "GoMarketLink", link );
	}
	
	public override void RecommendKakao(string message)
	{
		base.RecommendKakao(message);
		jo.Call( "RecommendKakao", string.Empty );
	}
	
	public override void OpenApp(string infos)
	{
		Util.Log( "OpenApp : "+infos );
		jo.Call("OpenApp", infos);
	}
	
	public override bool IsLogin()
	{
		Util.Log("IsLogin");
		// The Java method name here is lower-case isLogin, unlike the PascalCase names used above.
		return jo.Call<bool>("isLogin",string.Empty);
	}
	
	public override void LoadLogin()
	{
		Util.Log("LoadLogin");
		jo.Call("loadLogin",string.Empty);
	}
	
	public override void LogOut()
	{
		Util.Log("LogOut");
		jo.Call("logOut",string.Empty);
	}
	
	public override void RegistPororoTV()
	{
		Util.Log("RegistPororoTV");
		jo.Call("registPororoTV",string.Empty);
	}
	
	public override void OpenDialogPopup(string infos)
	{
		Util.Log("OpenDialogPopup : "+infos);
		jo.Call("openDialog",infos);
	}
	
	public override void LoginProcess()
	{
		Util.Log("OpenLoginProcess : ");
		jo.Call("loginProcess",string.Empty);
	}
	
	public override void Restore()
	{
		Util.Log("Restore");
		jo.Call("restore",string.Empty);
	}
	
	public override string LocaleInfo(string s)
	{
		Util.Log("LocaleInfo");
		return jo.Call<string>("localeInfo",s);
	}
	
	public override void CancelSubscription(string s)
	{
		Util.Log("CancelSubscription");
		jo.Call("cancelSubscription",s);
	}
	
	public override string GetGlobalMarket()
	{
		return jo.Call<string>("getGlobalMarket",string.Empty);
	}
	
	public override void DownloadStart(string initInfo)
	{
		Util.Log("DownloadStart");
		// initInfo is the '%'-separated request that Downloader builds from the id, web path,
		// size, file name and folder.
		jo.Call("downloadStart",initInfo);
	}
	
	public override bool IsDownLoading()
	{
		Util.Log("IsDownloading");
		// Downloader.IsDownloading queries this outside the editor, so every such check crosses
		// JNI.
		return jo.Call<bool>("isDownloading",string.Empty);
	}
	
	public override void DownloadCancel(string s)
	{
		Util.Log("DownloadCancel");
		jo.Call("downloadCancel",string.Empty);
	}
	
	public override void DownloadRelease()
	{
		Util.Log("DownLoadRelease");
		jo.Call("downloadRelease",string.Empty);
	}	
	
	public override void AngelPlayerStart(string path)
	{
		Util.Log("AngelPlayerStart");
		jo.Call("angelPlayerStart",path);
	}
	
   public override void AdOnOff(string isYN)
	{
		Util.Log("Admob on off");
		jo.Call("adOnOff", isYN);
	}
}
