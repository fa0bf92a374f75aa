using UnityEngine;

/// <summary>
/// Lazy singleton that returns the message set for the device locale.
/// </summary>
public class InfoMessage
{
    static InfoMessage inst;

	static InfoMessageKr msg;

	public InfoMessage()
    {
    }

	public static InfoMessage Instance
	{
		get
		{
			// The locale is read and stored in AppData only on first access. Later locale changes
			// are not picked up.
			if (inst == null)
			{
				inst = new InfoMessage();

				AppData.Instance.LocaleInfo = ExternalInterface.Instance.LocaleInfo(AppData.Instance.LocaleInfo);

				// SG shares the English messages.
				if (AppData.Instance.LocaleInfo == "SG")
				{
					AppData.Instance.LocaleInfo = "EN";
				}

				Debug.Log("APPDATA INSTANCE LOCALEINFO :" + AppData.Instance.LocaleInfo);

				if (AppData.Instance.LocaleInfo == "JP")
				{
					msg = new InfoMessageJp();
				}
				else if (AppData.Instance.LocaleInfo == "CN")
				{
					msg = new InfoMessageCn();
				}
				else if (AppData.Instance.LocaleInfo == "EN")
				{
					msg = new InfoMessageEn();
				}
				else
				{
					msg = new InfoMessageKr();
				}
			}

			return inst;
		}
	}

    /// <summary>
    /// These read the static message set, so they are valid only after Instance has been accessed.
    /// </summary>
    public string FREE_DOWNLOAD { get { return msg.FREE_DOWNLOAD; } }

    public string DAY_OVER_FREE_DOWNLOAD { get { return msg.DAY_OVER_FREE_DOWNLOAD; } }

    public string OFF_LINE_MESSAGE { get { return msg.OFF_LINE_MESSAGE; } }

    public string NETWORK_DISCONNECT_WARNING { get { return msg.NETWORK_DISCONNECT_WARNING; } }

	public string NETWORK_WARNING_COIN_CHARGE { get { return msg.NETWORK_WARNING_COIN_CHARGE; } }

	public string POINT_CHARGE { get { return msg.POINT_CHARGE; } }
	
	public string PURCHASE_SUCCESS { get { return msg.PURCHASE_SUCCESS; } }

	public string DOWNLOAD_WARNING { get { return msg.DOWNLOAD_WARNING; } }

	public string WRONG_COUPON_ID { get { return msg.WRONG_COUPON_ID; } }

	public string COMING_SOON_CHARACTER { get { return msg.COMING_SOON_CHARACTER; } }

	public string INTRODUCE_INFO_MESSAGE { get { return msg.INTRODUCE_INFO_MESSAGE; } }

	public string DOWNLOAD_WARNING_NO_PLAY { get { return msg.DOWNLOAD_WARNING_NO_PLAY; } }

	public string BACK_BUTTON_DOUBLE_CLICK { get { return msg.BACK_BUTTON_DOUBLE_CLICK; } }

	public string POINT_FOR_YOU { get { return msg.POINT_FOR_YOU; } }

	public string YOU_PORORO_LOGOUT { get { return msg.YOU_PORORO_LOGOUT; } }

	public string NO_EDIT_CONVERSATION { get { return msg.NO_EDIT_CONVERSATION; } }

	public string REGIST_COUPON_OKOK { get { return msg.REGIST_COUPON_OKOK; } }

	public string PERIOD_SERVICE_AVALIBLE { get { return msg.PERIOD_SERVICE_AVALIBLE; } }
	
	public string CONTENTS_DELETE_TITLE { get { return msg.CONTENTS_DELETE_TITLE; } }

	public string CONTENTS_DELETE_MESSAGE { get { return msg.CONTENTS_DELETE_MESSAGE; } }

	public string PURCHASE_BEFORE { get { return msg.PURCHASE_BEFORE; } }

	public string PURCHASE_OK { get { return msg.PURCHASE_OK; } }

	public string PURCHASE_CANCEL { get { return msg.PURCHASE_CANCEL; } }

	public string OFFLINE_PURCHASE_WARNING { get { return msg.OFFLINE_PURCHASE_WARNING; } }

    public string NETWORK_DOWN_MESSAGE { get { return msg.NETWORK_DOWN_MESSAGE; } }

    public string PLEASE_DOWNLOAD_THE_DIALOGUES { get { return msg.PLEASE_DOWNLOAD_THE_DIALOGUES; } }
}
