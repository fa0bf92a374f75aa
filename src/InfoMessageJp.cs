/*
 * Japanese message table that subclasses InfoMessageKr and overrides each of its getters except
 * NETWORK_DOWN_MESSAGE. Many overrides return exactly the base class text, and
 * OFFLINE_PURCHASE_WARNING and PLEASE_DOWNLOAD_THE_DIALOGUES return the same English text as
 * InfoMessageEn. These copies are independent, so changing the base class or InfoMessageEn leaves
 * them unchanged.
 */
using UnityEngine;

public class InfoMessageJp : InfoMessageKr
{
    public InfoMessageJp()
	{
	
	}
	
    public override string FREE_DOWNLOAD
    {
		get { return "무료"; }
    }
    public override string DAY_OVER_FREE_DOWNLOAD
    {
		// Kept as a suffix with a leading space, like the base class, whereas the English override
		// is a prefix.
		get { return " 일 후 무료"; }
    }
    public override string OFF_LINE_MESSAGE
    {
        get { return "ネットワークが不安定になり、オフラインモードで実行されます。"; }
    }
    public override string NETWORK_DISCONNECT_WARNING
    {
		get { return "WIFI 및 3G 또는 4G 접속 중에만 별포인트 무료 충전됩니다."; }
    }
    public override string NETWORK_WARNING_COIN_CHARGE
    {
		get { return "WIFI 및 3G 또는 4G 접속 중에만 별포인트 무료 충전됩니다."; }
    }
    public override string POINT_CHARGE
    {
        get { return "ポイントが支給されました。"; }
    }
    public override string PURCHASE_SUCCESS
    {
        get { return "ご決済、ありがとうございます"; }
    }
    public override string DOWNLOAD_WARNING
    {
        // This is the text TopTitle shows when editing is attempted during a download, separate
        // from DOWNLOAD_WARNING_NO_PLAY.
        get { return "ダウンロード中に他のメニューへのアクセスができません。"; }
    }
    public override string WRONG_COUPON_ID
    {
        get { return "クーポンのIDを再確認してください。"; }
    }
     public override string COMING_SOON_CHARACTER
    {
		get { return "준비중인 캐릭터 입니다. 조금만 기다려 주세요."; }
    }
     public override string INTRODUCE_INFO_MESSAGE
    {
		get { return "캐릭터 소개 영상은 1회만 볼 수 있습니다."; }
    }
     public override string DOWNLOAD_WARNING_NO_PLAY
    {
        get { return "ダウンロード中に電話はできません。"; }
    }
    public override string BACK_BUTTON_DOUBLE_CLICK
    {
        get { return "戻るボタン押すと電話が終了致します"; }
    }
    public override string POINT_FOR_YOU
    {
		get { return "5 코인이 지급되었습니다."; }
    }
    public override string YOU_PORORO_LOGOUT
    {
		get { return "뽀로로 홈 계정에서 로그아웃 되셨습니다."; }
    }
    public override string NO_EDIT_CONVERSATION
    {
		get { return "편집할 대화가 없습니다."; }
    }
    public override string REGIST_COUPON_OKOK
    {
		get { return "등록되었습니다."; }
    }
    public override string PERIOD_SERVICE_AVALIBLE
    {
        get { return "無制限通話サービスを利用中です。"; }
    }
    public override string CONTENTS_DELETE_TITLE
    {
        get { return "コンテンツ削除"; }
    }
    public override string CONTENTS_DELETE_MESSAGE
    {
        get { return "選んだコンテンツを削除しますか？"; }
    }
    public override string PURCHASE_BEFORE
    {
		get { return "구매전"; }
    }
    public override string PURCHASE_OK
    {
		get { return "구매성공"; }
    }
    public override string PURCHASE_CANCEL
    {
		get { return "구매취소"; }
    }
    public override string OFFLINE_PURCHASE_WARNING
    {
        // Matches InfoMessageEn word for word, so a wording change there has to be repeated here.
        get { return "At offline state, you cannot progress the pay"; }
    }
    public override string PLEASE_DOWNLOAD_THE_DIALOGUES
    {
        get { return "You can not make a call. Please download the dialogues."; }
    }
}
