using UnityEngine;

/// <summary>
/// Chinese messages. Any string not overridden here falls back to the base message set.
/// </summary>
public class InfoMessageCn : InfoMessageKr
{
    public override string FREE_DOWNLOAD { get { return "무료"; } }
    public override string DAY_OVER_FREE_DOWNLOAD { get { return " 일 후 무료"; } }
    public override string OFF_LINE_MESSAGE { get { return "网路不稳定，设定为离线模式。"; } }
    public override string NETWORK_DISCONNECT_WARNING { get { return "WIFI 및 3G 또는 4G 접속 중에만 별포인트 무료 충전됩니다."; } }

    public override string NETWORK_WARNING_COIN_CHARGE { get { return "WIFI 및 3G 또는 4G 접속 중에만 별포인트 무료 충전됩니다."; } }

    public override string POINT_CHARGE { get { return "获得点数"; } }

    public override string PURCHASE_SUCCESS { get { return "付款完成，谢谢！"; } }

    public override string DOWNLOAD_WARNING { get { return "下载中无法选择其它选项。"; } }

    public override string WRONG_COUPON_ID { get { return "错误的帐号，请从新输入。"; } }

    public override string COMING_SOON_CHARACTER { get { return "준비중인 캐릭터 입니다. 조금만 기다려 주세요."; } }

    public override string INTRODUCE_INFO_MESSAGE { get { return "캐릭터 소개 영상은 1회만 볼 수 있습니다."; } }

    public override string DOWNLOAD_WARNING_NO_PLAY { get { return "下载中无法拨出";} }

    public override string BACK_BUTTON_DOUBLE_CLICK { get { return "再按一次倒退结束通话";} }

    public override string POINT_FOR_YOU { get { return "5 获得点数"; } }

    public override string YOU_PORORO_LOGOUT { get { return "뽀로로 홈 계정에서 로그아웃 되셨습니다."; } }

    public override string NO_EDIT_CONVERSATION { get { return "无法编辑";}}

    public override string REGIST_COUPON_OKOK { get { return "등록되었습니다."; } }

    public override string PERIOD_SERVICE_AVALIBLE { get { return "使用预付服务中"; } }

    public override string CONTENTS_DELETE_TITLE { get { return "删除项目";} }

    public override string CONTENTS_DELETE_MESSAGE { get { return "确定删除此项目?";} }

    public override string PURCHASE_BEFORE { get { return "구매전"; } }

    public override string PURCHASE_OK { get { return "구매성공"; } }

    public override string PURCHASE_CANCEL { get { return "구매취소"; } }

    public override string NETWORK_DOWN_MESSAGE { get { return "网络异常，软件强制关闭。";} }

    public override string OFFLINE_PURCHASE_WARNING { get { return "没网络没连接，不能进行付款。"; } }

    public override string PLEASE_DOWNLOAD_THE_DIALOGUES { get { return "请先下载对话就可以使用。"; } }
}
