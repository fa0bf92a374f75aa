/*
 * Implements IExternal without any native layer: most methods only log their argument, a few
 * return fixed strings or flags, and several call NativeManager.Instance back at once, so payment,
 * restore, subscription cancel, dialog and video flows finish inside the same call. The only state
 * is a ZipProcessor made on the first Unzip and reused after that. Every member is virtual and can
 * be overridden one at a time.
 */
using UnityEngine;

public class ExternalUnity : IExternal
{
    /// <summary>
    /// Returned by both GetGlobalId and LocaleInfo, so changing it changes both results.
    /// </summary>
    const string GLOBAL_CODE = "SG";
    ZipProcessor zipProcessor;
    
    public ExternalUnity()
    {
    }
    /// <summary>
    /// 사운드 파일 Unzip
    /// </summary>
    /// <param name="downInfo"></param>
    public virtual void Unzip(DownloadInfo downInfo)
    {
        Debug.Log("UnZipFile ::" + downInfo.GetUnzipInfo());
        // The processor is created only on the first call and kept for later calls. GetUnzipInfo
        // is called twice, once for the log and once for the unzip.
        if (zipProcessor == null)
        {
            zipProcessor = new ZipProcessor();
        }
        zipProcessor.Unzip(downInfo.GetUnzipInfo());
    }
    
    /// <summary>
    /// 디버그용 메세지 표시
    /// </summary>
    /// <param name="message"></param>
    public virtual void ShowMessage(string message)
    {
        Util.Log(message);
    }
    
    /// <summary>
    /// 영상 시청
    /// </summary>
    /// <param name="path"></param>
    public virtual void ShowVideo(string path)
    {
        Util.Log(path);
    }
    /// <summary>
    /// 공지사항 페이지 오픈
    /// </summary>
    /// <param name="address"></param>
    public virtual void ShowNotice(string address)
    {
        Util.Log(address);
    }
    /// <summary>
    /// 결제 (디버그용, 바로 성공 처리)
    /// </summary>
    /// <param name="inAppId"></param>
    public virtual void Purchase(string inAppId)
    {
        Util.Log(inAppId);
        // Reports success with an empty string right away, so the caller's success handling runs
        // before Purchase returns.
        NativeManager.Instance.OnSuccessPayment(string.Empty);
    }
    /// <summary>
    /// 디버그용 버전 넘버
    /// </summary>
    public virtual string GetVersion()
    {
        return "1.2.0";
    }
    /// <summary>
    /// 마켓 번호 기본값으로
    /// </summary>
    public virtual string GetMarket()
    {
        return "G";
    }
    /// <summary>
    /// 유저 아이디 (디버그용)
    /// </summary>
    public virtual string GetGlobalId()
    {
        return GLOBAL_CODE;
    }
    public virtual string GetGlobalMarket()
    {
        return "C01";
    }
    public virtual string GetDeviceId()
    {
        return "calnovex_pororo_2";
    }
    /// <summary>
    /// 푸시 등록
    /// </summary>
    public virtual void RegPush()
    {
        Util.Log("RegistyPush");
    }
    /// <summary>
    /// 안드로이드 뒤로가기.
    /// </summary>
    public virtual void EscapeKeyDown()
    {
        Util.Log("EscapeKeyDown");
    }
    /// <summary>
    /// 콜 아이디 넘겨주기
    /// </summary>
    public virtual void CallRepeatSetup(string sendId)
    {
        // An empty sendId logs as "delete". A null sendId is not equal to string.Empty, so it logs
        // nothing after the colon.
        Util.Log("CallRepeatSetup : " + (sendId == string.Empty ? "delete" : sendId));
    }
    /// <summary>
    /// 콜 타입 리턴
    /// </summary>
    /// <returns></returns>
    public virtual string GetCallType()
    {
        return string.Empty;
    }
    /// <summary>
    /// 스토어 이동
    /// </summary>
    /// <param name="link"></param>
    public virtual void GoMarketLink(string link)
    {
        Debug.Log("GoMarketLink : " + link);
    }
    /// <summary>
    /// 카카오 톡 친구목록 보기
    /// </summary>
    /// <param name="messsage"></param>
    public virtual void RecommendKakao(string messsage)
    {
        Debug.Log("RecommendKakao : "+messsage);
    }
    /// <summary>
    /// 외부 APP실행
    /// </summary>
    /// <param name="infos"></param>
    public virtual void OpenApp(string infos)
    {
        Debug.Log("OpenApp : " + infos);
    }
    public virtual bool IsLogin()
    {
        Debug.Log("IsLogin Dev");
        // Always false, so callers always see a logged-out state.
        return false;
    }
    public virtual void LoadLogin()
    {
        Debug.Log("LoadLogin");
    }
    public virtual void LogOut()
    {
        Debug.Log("LogOut");
    }
    public virtual void RegistPororoTV()
    {
        Debug.Log("RegistPororoTV");
    }
    public virtual void OpenDialogPopup(string infos)
    {
        Debug.Log("OpenDialogPopup : " + infos);
        // Nothing is shown. The popup counts as confirmed at once, with an empty string.
        NativeManager.Instance.NativePopupOk(string.Empty);
    }
    public virtual void LoginProcess()
    {
        Debug.Log("Login Process");
    }

    public virtual void MoreLoadLogin()
    {
        Debug.Log("MoreLoadLogin");
    }
    public virtual void NonSleepPhone(bool onOff)
    {
        Debug.Log("NonSleepPhone : " + onOff);
    }
    public virtual void Restore()
    {
        Debug.Log("Restore");
        // Restore completes immediately through NativeManager with an empty string.
        NativeManager.Instance.PurchaseRestore(string.Empty);
    }
    public virtual bool NoUseIcloud(string path)
    {
        Debug.Log("NoUseIcloud : " + path);
        return true;
    }
    public virtual string LocaleInfo(string s)
    {
        Debug.Log("LocaleInfo");
        // Ignores s and returns GLOBAL_CODE, the same value as GetGlobalId.
        return GLOBAL_CODE;
    }
    public virtual void CancelSubscription(string s)
    {
        Debug.Log("CancelSubscription");
        // Cancellation is reported as successful without any request being made.
        NativeManager.Instance.OnSuccessCancelSubs();
    }
    public virtual void DownloadStart(string initInfo)
    {
        Debug.Log("DownloadStart");
    }
    public virtual bool IsDownLoading()
    {
        Debug.Log("isDownloading");
        // Returns true even though DownloadStart and DownloadCancel only log.
        return true;
    }
    public virtual void DownloadCancel(string s)
    {
        Debug.Log("DownloadCancel");
    }
    public virtual void DownloadRelease()
    {
        Debug.Log("DownloadRelease");
    }
    public virtual void AngelPlayerStart(string path)
    {
        Debug.Log("start vod path : " + path);
        // Playback ends right after it is logged, so end-of-video handling runs within this call.
        NativeManager.Instance.AngelPlayerEnd();
    }
    public virtual void AdOnOff(string isYN)
    {
        Debug.Log("admob on off : " + isYN);
    }
}
