/// <summary>
/// The native side of the app: ExternalUnity in the editor, ExternalAndroid on the phone.
/// </summary>
public interface IExternal {
	void Unzip(DownloadInfo downInfo);
	void ShowMessage(string message);
	void ShowVideo(string path);
	void ShowNotice(string address);
	void Purchase(string inAppId);
	string GetVersion();
	string GetMarket();
	string GetGlobalId();
	string GetGlobalMarket();
	string GetDeviceId();
	void RegPush();
	void EscapeKeyDown();
	void CallRepeatSetup(string sendId);
	string GetCallType();
	void GoMarketLink(string link);
	void RecommendKakao(string message);
	void OpenApp(string infos);
	bool IsLogin();
	void LoadLogin();
	void LogOut();
	void RegistPororoTV();
	void OpenDialogPopup(string infos);
	void LoginProcess();
	void MoreLoadLogin();
	void NonSleepPhone(bool onOff);
	void Restore();
	bool NoUseIcloud(string path);
	string LocaleInfo(string s);
	void CancelSubscription(string s);
	void DownloadStart(string initInfo);
	bool IsDownLoading();
	void DownloadCancel(string s);
	void DownloadRelease();
	void AngelPlayerStart(string path);
	void AdOnOff(string isYN);
}
