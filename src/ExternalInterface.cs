/*
 * Single entry point for platform calls. The first Instance access creates the object and picks
 * ExternalUnity in the editor or ExternalAndroid on device. That choice is stored in a static
 * field that every method forwards to. Most methods pass their arguments straight through;
 * Purchase, GoMarketLink and OpenDialogPopup reshape them first.
 */
using UnityEngine;

public class ExternalInterface
{
	private static ExternalInterface inst;
	
	/// <summary>
	/// Static, and assigned only inside the Instance getter together with inst.
	/// </summary>
	private static IExternal exInterface;
	
	public static ExternalInterface Instance
	{
		get 
		{
			if(inst == null)
			{		
				inst = new ExternalInterface();
				
				// Application.isEditor is read only on first access, so the chosen implementation
				// stays fixed after that.
				if(Application.isEditor)
				{
					Util.Log("ExternalUnity!!!");
					exInterface = new ExternalUnity();
				}
				else
				{
					exInterface = new ExternalAndroid();
					
					Util.Log("ExternalAndroid!!!");
				}
			}
			return inst;
		}
	}
	
	public void Unzip(DownloadInfo downInfo)
	{
		exInterface.Unzip(downInfo);
	}
	
	public void ShowMessage(string message)
	{
		exInterface.ShowMessage(message);
	}

	public void ShowVideo(string path){
		exInterface.ShowVideo(path);
	}

	public void CallRepeatSetup(string sendId)
	{
		exInterface.CallRepeatSetup(sendId);
	}	

	public void DeleteCallRepeatSetup(string sendId)
	{
		exInterface.CallRepeatSetup(sendId);
	}
	
	public void ShowNotice(string address)
	{
		exInterface.ShowNotice(address);
	}
	
	public void Purchase(string inAppId)
	{
		// IDs shorter than five characters are dropped silently: "abcd" never reaches the
		// platform, "abcde" does.
		if(inAppId.Length < 5)return;
		exInterface.Purchase(inAppId);
	}
	
	public string GetVersion()
	{
		return exInterface.GetVersion();
	}
	
	public string GetMarket()
	{
		return exInterface.GetMarket();
	}
	
	public string GetGlobalId()
	{
		return exInterface.GetGlobalId();
	}
	
	public string GetDeviceId()
	{
		return exInterface.GetDeviceId();
	}
	
	public void RegPush()
	{
		exInterface.RegPush();
	}
	
	public void EscapeKeyDown()
	{
		exInterface.EscapeKeyDown();
	}
	
	public string GetCallType()
	{
		return exInterface.GetCallType();
	}
	
	public void RecommendKakao()
	{
		// The message text comes from AppData, not from the caller.
		exInterface.RecommendKakao(AppData.Instance.KakaoRecommendMessage);
	}
	
	public void OpenApp(string infos)
	{
		exInterface.OpenApp(infos);
	}
	
	public string GetInstalledAppList()
	{
		return string.Empty;
	}
	
	public bool IsInstalledApp(string storeAppId)
	{	
		return false;
	}
	
	public void GoMarketLink(string link)
	{
		// An empty link is replaced by AppData's market URL; null is not equal to string.Empty and
		// passes through unchanged.
		if(link == string.Empty)
		{
			link = AppData.Instance.MarketUrl;
		}
		exInterface.GoMarketLink(link);
	}
	
	public void OpenDialogPopup(string title , string message)
	{
		// Title and message travel as one string joined by '%', for example "Notice%Saved".
		exInterface.OpenDialogPopup (title + "%" + message);
	}
	
	public void ExecuteApp(string storeAppId)
	{
	}
	
	public bool IsLogin()
	{
		return exInterface.IsLogin();
	}
	
	public void LoadLogin()
	{
		exInterface.LoadLogin();
	}
	
	public void LogOut()
	{
		exInterface.LogOut();
	}
	
	public void RegistPororoTV()
	{
		exInterface.RegistPororoTV();
	}
	
	
	public void LoginProcess()
	{
		exInterface.LoginProcess();
	}
	
	public void MoreLoadLogin()
	{
		exInterface.MoreLoadLogin();
	}
	
	public void NonSleepPhone(bool b)
	{
		exInterface.NonSleepPhone(b);
	}
	
	public void Restore()
	{
		exInterface.Restore();
	}
	
	public bool NoUseIcloud(string path)
	{		
		return exInterface.NoUseIcloud(path);
	}
	
	public string LocaleInfo(string s)
	{
		return exInterface.LocaleInfo(s);
	}
	
	public void CancelSubscription(string s)
	{
		exInterface.CancelSubscription(s);
	}
	
	public string GetGlobalMarket()
	{
		return exInterface.GetGlobalMarket();
	}
	
	public void DownloadStart(string initInfo)
	{
		// Receives the '%'-separated request built by Downloader.
		exInterface.DownloadStart(initInfo);
	}
	
	public bool IsDownLoading()
	{
		return exInterface.IsDownLoading();
	}
	
	public void DownloadCancel()
	{
		// The platform method takes a string, but this always sends string.Empty.
		exInterface.DownloadCancel(string.Empty);
	}
	
	public void DownloadRelease()
	{
		exInterface.DownloadRelease();
	}
	
	public void AngelPlayerStart(string str)
	{
		exInterface.AngelPlayerStart(str);
	}
	
	public void AdOnOff(string str)
	{
		exInterface.AdOnOff(str);
	}
}
