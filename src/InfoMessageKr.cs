/*
 * Base message table. Each message is a virtual read-only property that returns a fixed string,
 * and the locale subclasses override only the getters they redefine, so any they skip fall back to
 * this text. TopTitle reads DOWNLOAD_WARNING through InfoMessage.Instance.
 */
using UnityEngine;

public class InfoMessageKr//한국~
{

    public virtual string FREE_DOWNLOAD
    {
        get { return "무료"; }
    }
    public virtual string DAY_OVER_FREE_DOWNLOAD
    {
        // Starts with a space so it can follow a number. The English override instead ends with a
        // space.
        get { return " 일 후 무료"; }
    }
    public virtual string OFF_LINE_MESSAGE
    {
        get { return "네트워크가 불안정하여 오프라인 모드로 실행됩니다."; }
    }
    public virtual string NETWORK_DISCONNECT_WARNING
    {
        get { return "WIFI 및 3G 또는 4G 접속 중에만 별포인트 무료 충전됩니다."; }
    }
    public virtual string NETWORK_WARNING_COIN_CHARGE
    {
        get { return "WIFI 및 3G 또는 4G 접속 중에만 별포인트 무료 충전됩니다."; }
    }
    public virtual string POINT_CHARGE
    {
        get { return "포인트가 지급 되었습니다."; }
    }
    public virtual string PURCHASE_SUCCESS
    {
        get { return "감사합니다.결제되었습니다."; }
    }
    public virtual string DOWNLOAD_WARNING
    {
        get { return "다운로드중에는 다른 메뉴 이용이 불가능 합니다."; }
    }
    public virtual string WRONG_COUPON_ID
    {
        get { return "잘못된 쿠폰 아이디입니다. 확인 후 재 입력해주세요."; }
    }
    public virtual string COMING_SOON_CHARACTER
    {
        get { return "준비중인 캐릭터 입니다. 조금만 기다려 주세요."; }
    }
    public virtual string INTRODUCE_INFO_MESSAGE
    {
        get { return "캐릭터 소개 영상은 1회만 볼 수 있습니다."; }
    }
    public virtual string DOWNLOAD_WARNING_NO_PLAY
    {
        get { return "다운로드 중에는 통화를 연결할 수 없어요"; }
    }
    public virtual string BACK_BUTTON_DOUBLE_CLICK
    {
        get { return "뒤로가기 버튼을 한번 더 누르면 통화가 종료됩니다."; }
    }

    /// <summary>
    /// The count 5 is part of the literal text, not computed, so a change in the amount awarded
    /// needs a text change here and in the Japanese override.
    /// </summary>
    public virtual string POINT_FOR_YOU
    {
        get { return "5 코인이 지급되었습니다."; }
    }
    public virtual string YOU_PORORO_LOGOUT
    {
        get { return "뽀로로 홈 계정에서 로그아웃 되셨습니다."; }
    }
    public virtual string NO_EDIT_CONVERSATION
    {
        get { return "편집할 대화가 없습니다."; }
    }
    public virtual string REGIST_COUPON_OKOK
    {
        get { return "등록되었습니다."; }
    }
    public virtual string PERIOD_SERVICE_AVALIBLE
    {
        get { return "정액 서비스를 이용 중 입니다."; }
    }
    public virtual string CONTENTS_DELETE_TITLE
    {
        get { return "컨텐츠 삭제"; }
    }
    public virtual string CONTENTS_DELETE_MESSAGE
    {
        get { return "선택한 컨텐츠를 삭제하시겠습니까?"; }
    }
  
    /// <summary>
    /// All three PURCHASE_ strings come back the same from this class and from the Japanese
    /// override; the English override returns these same strings too.
    /// </summary>
    public virtual string PURCHASE_BEFORE
    {
        get { return "구매전"; }
    }
    public virtual string PURCHASE_OK
    {
        get { return "구매성공"; }
    }
    public virtual string PURCHASE_CANCEL
    {
        get { return "구매취소"; }
    }
    public virtual string OFFLINE_PURCHASE_WARNING
    {
        get { return "Off line 상태에서는 결제를 할 수 없습니다."; }
    }
    /// <summary>
    /// Neither InfoMessageEn nor InfoMessageJp overrides this property, so every locale but Chinese
    /// gets this Korean text.
    /// </summary>
    public virtual string NETWORK_DOWN_MESSAGE
    {
     
		get { return "네트워크가 불안정하여 앱이 종료됩니다."; }
    }
	public virtual string PLEASE_DOWNLOAD_THE_DIALOGUES
    {
		get { return "대화 컨텐츠 다운로드 후 이용 가능합니다."; } 
    }


}
