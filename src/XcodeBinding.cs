using UnityEngine;
using System.Runtime.InteropServices;

public class XcodeBinding : MonoBehaviour
{
	[DllImport("__Internal")]
	private static extern void _ExtractInitZip(string msg);

	[DllImport("__Internal")]
	private static extern void _ShowMessage(string msg);

	[DllImport("__Internal")]
	private static extern void _ShowVideo(string filepath);
    
    [DllImport("__Internal")]
    private static extern void _GoMarket(string url);
    
    [DllImport("__Internal")]
    private static extern void _openApp(string packageName);
    
    [DllImport("__Internal")]
    private static extern void _GoKakao(string str);
    
    [DllImport("__Internal")]
    private static extern string _GetVersion();

    [DllImport("__Internal")]
    private static extern long _GetSDVolum();
	
    [DllImport("__Internal")]
    private static extern long _ShowNotice(string url);

	[DllImport("__Internal")]
	private static extern string _GetOSVersion();

	/// <summary>
	/// AdFit 
	/// </summary>
	[DllImport("__Internal")]
	private static extern string _Payment(string pid);

	[DllImport("__Internal")]
	private static extern string _GetCallEvent();
	[DllImport("__Internal")]
	private static extern string _GetCallType();
	[DllImport("__Internal")]
	private static extern string _GetCallChar();
	[DllImport("__Internal")]
	private static extern bool _GetStartState();
	[DllImport("__Internal")]
	private static extern void _RemoveAlarm(string id);
	[DllImport("__Internal")]
	private static extern void _ShowAlarmPopUp(string str);
	[DllImport("__Internal")]
	private static extern void _RegAlarm(int i, bool repeat);
	[DllImport("__Internal")]
	private static extern void _SelectChar();
	[DllImport("__Internal")]
	private static extern string _GetDeiveID();

	[DllImport("__Internal")]
	private static extern void _RotationAuto(string str);
	[DllImport("__Internal")]
	private static extern void _CheckPush();
	[DllImport("__Internal")]
	private static extern bool _isAppExist(string pkgInfo);
	[DllImport("__Internal")]
	private static extern void _LoadLogin();
	
	[DllImport("__Internal")]
	private static extern void _MoreLoadLogin();

	[DllImport("__Internal")]
	private static extern bool _isLogin();
	[DllImport("__Internal")]
	private static extern void _LogOut();
	/// <summary>
	/// 백업로드 뷰 표시.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _RegistPororoTV();
	
	/// <summary>
	/// 단말을 잠들게 하지 않는다.
	/// </summary>
	[DllImport("__Internal")]
	private static extern bool _NonSleepPhone(bool indicateIdle);
	[DllImport("__Internal")]
	private static extern void _RestoreIAP();

    [DllImport("__Internal")]
    private static extern bool _NoUseIcloud(string path);
	[DllImport("__Internal")]
	private static extern string _GetGlobalId();
    /// <summary>
    /// C01
    /// </summary>
    [DllImport("__Internal")]
    private static extern string _GetGlobalMarket();

    public XcodeBinding()
    { }
	/// <summary>
    /// 초기 캐릭터 파일 압축풀기
    /// </summary>
    /// <param name="msg"></param>
    public static void ExtrackDefaultZip(string msg)
    {
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_ExtractInitZip(msg);
#endif
    }

	/// <summary>
	/// 디버그용 메세지 표시
	/// </summary>
	/// <param name="msg"></param>
	public static void ShowMessage(string msg)
	{	
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_ShowMessage(msg);
#endif
	}
	
	/// <summary>
	/// 영상 시청
	/// </summary>
	/// <param name="filepath"></param>
	public static void ShowVideo(string filepath)
	{
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_ShowVideo(filepath);
#endif
	}
    
    /// <summary>
    /// 외부 스토어 이동
    /// </summary>
    /// <param name="url"></param>
    public static void GoMarket(string url)
    {
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_GoMarket( url);
#endif
	}
    
    /// <summary>
    /// 외부 앱 실행. 설치되어 있지 않으면 스토어 이동.
    /// </summary>
    /// <param name="packageName"></param>
    public static void ExecuteApp(string packageName)
    {
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_openApp (packageName);
#endif
	}
    
    /// <summary>
    /// 카카오 링크 보내기
    /// </summary>
    /// <param name="str"></param>
    public static void GoKakao(string str)
    { 
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_GoKakao( str);
#endif
	}
	/// <summary>
	/// 현재 버전 표시
	/// </summary>
	/// <returns></returns>
	public static string GetVersion()
    {
        return _GetVersion();
    }
	/// <summary>
	/// 외장 메모리 용량 표시
	/// </summary>
	/// <returns></returns>
	public static long GetSDVolum()
    {
        return _GetSDVolum();
    }
	/// <summary>
	/// 공지사항 페이지로 이동(url space 인자)
	/// </summary>
	/// <param name="url"></param>
	public static void ShowNotice(string url)
	{
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
        _ShowNotice(url);
#endif
    }

	/// <summary>
	/// OS 버전 확인 
	/// </summary>
	/// <returns></returns>
	public static string GetOSVersion()
	{
		return _GetOSVersion();
	}
	/// <summary>
	/// AdFit 결제 호출.
	/// </summary>
	/// <param name="pid"></param>
	public static void Payment(string pid)
	{
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_Payment(pid);
#endif
	}
	/// <summary>
	/// 콜 타입 유지
	/// </summary>
	/// <returns></returns>
	public static string GetCallType()
	{
		if (Application.isEditor)
		{
			return "alarm";
		}
		Debug.Log("GetCallType : " + _GetCallType());
		return _GetCallType();
	}

	public static bool GetStartState()
	{
		if (Application.isEditor)
		{
			return false;
		}
		Debug.Log("GetStartState : " + _GetStartState());

		return _GetStartState();
	}
    
    /// <summary>
    /// 로컬 알림
    /// </summary>
    /// <param name="str"></param>
	public static void ShowLocalAlarmPopUp(string str)
	{
	}
	/// <summary>
	/// 선택 화면 & 이름 변경 창 보기
	/// </summary>
	public static void SelectChar()
	{
		_SelectChar();
	}
	/// <summary>
	/// 디바이스 아이디 보기(ad id, idfa)
	/// </summary>
	/// <returns></returns>
	public static string GetDeiveID()
	{
		return _GetDeiveID();
	}
	/// <summary>
    /// 화면 회전 방향 설정
	/// </summary>
	/// <param name="b"></param>
	public static void SetRotation(bool b)
	{
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_RotationAuto(b == true ? "LANDSCAPE" : "PORTRAIT");
#endif
	}
    /// <summary>
    /// 지정된 방식 글로벌 PUSH 재전송. (GCM, APNS)
    /// </summary>
    public static void CheckPush()
    {
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_CheckPush();
#endif
	}
    /// <summary>
    /// 외부앱 설치 여부.
    /// </summary>
    /// <param name="pkgInfo"></param>
    /// <returns></returns>
    public static bool IsInstalledApp(string pkgInfo)
    {
        return _isAppExist(pkgInfo);
    }
    /// <summary>
    /// 로그인 여부.
    /// </summary>
    /// <returns></returns>
    public static bool IsLogin()
    {
        return _isLogin();
    }
	/// <summary>
	/// 로그인 뷰 띄우기
	/// </summary>
    public static void LoadLogin()
    {
        _LoadLogin();
	}
	/// <summary>
	/// 로그아웃
	/// </summary>
    public static void LogOut()
    {
        _LogOut();
	}
	/// <summary>
	/// 백업 및 복원 뷰 보기
	/// </summary>
    public static void RegistPororoTV()
    {
        _RegistPororoTV();
    }
    public static void MoreLoadLogin()
    {
        _MoreLoadLogin();
    }
	/// <summary>
	/// 재생중 화면 안꺼짐 체크
	/// </summary>
	/// <param name="onOff"></param>
	public static void NonSleepPhone(bool onOff)
	{
#if (UNITY_IPHONE || UNITY_TVOS) && !UNITY_EDITOR
		_NonSleepPhone(onOff);
#endif
	}
	/// <summary>
	/// IAP 복원.
	/// </summary>
	public static void Restore()
	{
		_RestoreIAP();
	}
    /// <summary>
    /// IOS 에서만 쓰이는 icloud 사용 여부
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static bool NoUseIcloud(string path)
    {
        return _NoUseIcloud(path);
    }


	/// <summary>
	/// 지점 코드 (지역코드 - 통신사)
	/// </summary>
	/// <returns></returns>
	public static string GetGlobalMarket()
    {
        return _GetGlobalMarket();
    }
	/// <summary>
	/// 지점 코드 등으로 세팅할 유니크한 값 (지역코드 - 통신사), 지점 코드 + 보호자 생월일로 세팅됨.
	/// </summary>
	/// <returns></returns>
	public static string GetGlobalId()
    {
        return _GetGlobalId();
    }
}
