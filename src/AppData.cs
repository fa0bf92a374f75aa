using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Account and app state shared by both scenes: filled from the app info, config, account and
/// purchase answers; the derived values are computed from those.
/// </summary>
public class AppData {
	private const string REG_PERIOD_DAY = "regPeriodDay";
	private const string REG_PERIOD_DATE = "regPeriodDate";
	private const string DATE_FORMAT = "yyyyMMdd";

	private static AppData inst;

	public static AppData Instance {
		get {
			if (inst == null) {
				inst = new AppData();
			}
			return inst;
		}
	}

	public static bool IsOfflineMode { get; set; }

	private int periodDayCount = -1;
	private int coin;
	private Dictionary<string, Contents> callContentsDic = new Dictionary<string, Contents>();

	private AppData() {
		// -1 until the account is loaded; an incoming alarm call waits for it.
		Coin = -1;
		LocaleInfo = string.Empty;
		MarketUrl = string.Empty;
		AdYn = string.Empty;
		FreePassDate = string.Empty;
		CdnUrl = string.Empty;
		RecommendAppPackage = string.Empty;
		RecommendAppMarketLink = string.Empty;
		CallCoin = 5;
	}

	public string LocaleInfo { get; set; }
	public string MarketUrl { get; set; }
	public string CdnUrl { get; set; }
	public string AdYn { get; set; }
	/// <summary>
	/// Each known coin count is saved as well, for GetRegCoin.
	/// </summary>
	public int Coin {
		get {
			return coin;
		}
		set {
			coin = value;
			if (value >= 0) {
				PlayerPrefs.SetInt(CoinManager.LAST_COIN, value);
			}
		}
	}
	public int CallCoin { get; set; }
	public int PororoFreePoint { get; set; }
	public bool IsPeriod { get; set; }
	public string FreePassDate { get; set; }
	public DateTime SubsPurchaseDate { get; set; }
	public int PassGuideMax { get; set; }
	public int PassGuideCount { get; set; }
	public int ReviewMax { get; set; }
	public int ReviewCount { get; set; }
	public int GiftJarMax { get; set; }
	public int GiftJarCount { get; set; }
	public bool IsLoginPass { get; set; }
	public bool IsPlayContents { get; set; }
	public bool IsContentsLoadEnd { get; set; }
	public bool IsContentsSelect { get; set; }
	public string RecommendAppPackage { get; set; }
	public string RecommendAppMarketLink { get; set; }
	public int KakaoCount { get; }
	public int KakaoMax { get; }
	public int JoinPoint { get; }
	public bool UseRecommendFacebook { get; }
	public bool UseRecommendTwitter { get; }

	/// <summary>
	/// Days left of a period pass or subscription; -1 when none. Saved with the date it was set, for
	/// GetRegPeriodDay.
	/// </summary>
	public int PeriodDayCount {
		get {
			return periodDayCount;
		}
		set {
			periodDayCount = value;
			PlayerPrefs.SetInt(REG_PERIOD_DAY, value);
			PlayerPrefs.SetString(REG_PERIOD_DATE, DateTime.Now.ToString(DATE_FORMAT));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// A period pass or subscription has days left: calls cost no coins.
	/// </summary>
	public bool IsPeriodService {
		get {
			return periodDayCount > 0;
		}
	}

	/// <summary>
	/// The last known coins, for offline start.
	/// </summary>
	public int GetRegCoin() {
		return PlayerPrefs.GetInt(CoinManager.LAST_COIN, 0);
	}

	/// <summary>
	/// The last saved period days, less the days passed since they were saved; -1 when none.
	/// </summary>
	public int GetRegPeriodDay() {
		int days = PlayerPrefs.GetInt(REG_PERIOD_DAY, -1);
		string date = PlayerPrefs.GetString(REG_PERIOD_DATE, string.Empty);
		if (days <= 0 || date == string.Empty) {
			return days;
		}
		int passed = (DateTime.Today - DateTime.ParseExact(date, DATE_FORMAT, null)).Days;
		return Math.Max(days - passed, 0);
	}

	/// <summary>
	/// The pass guide reward was given as often as the server allows.
	/// </summary>
	public bool IsPassGuideClose {
		get {
			return PassGuideCount >= PassGuideMax;
		}
	}

	/// <summary>
	/// The review reward was given as often as the server allows.
	/// </summary>
	public bool UseRecommendReview {
		get {
			return ReviewCount >= ReviewMax;
		}
	}

	public bool UseRecommendKakao {
		get {
			return KakaoCount >= KakaoMax;
		}
	}

	public void RecommendReviewLog() {
		Util.Log("RecommendReview : " + ReviewCount + " / " + ReviewMax);
	}

	/// <summary>
	/// Store link of the app, which is what a Kakao recommendation sends.
	/// </summary>
	public string KakaoRecommendMessage {
		get {
			return MarketUrl;
		}
	}

	public string SystemDate {
		get {
			return DateTime.Now.ToString(DATE_FORMAT);
		}
	}

	/// <summary>
	/// True unless the subscription event popup was refused ("no more today") today.
	/// </summary>
	public bool IsNextDay() {
		return PlayerPrefs.GetString(SubsEventPopup.NOMORETWICE_SUBSEVENTPOPUP, string.Empty) != DateTime.Now.ToString(DATE_FORMAT);
	}

	public bool IsContentsDataLoadEnd {
		get {
			return InstanceDB.Instance.IsContentsLoadEnd;
		}
	}

	/// <summary>
	/// "package%marketLink" of the app to open, for the native OpenApp.
	/// </summary>
	public string GetRecommendApp() {
		return RecommendAppPackage + "%" + RecommendAppMarketLink;
	}

	public void Admob(string adYn) {
		ExternalInterface.Instance.AdOnOff(adYn);
	}

	/// <summary>
	/// Contents chosen for buying whose price is held back from the coins until the list is cleared.
	/// </summary>
	public void AddReserveContents(Contents contents) {
		callContentsDic[contents.Id] = contents;
	}

	public void ClearCallContentsDic() {
		callContentsDic.Clear();
	}

	public int ReserveCoin {
		get {
			int coin = Coin;
			foreach (Contents contents in callContentsDic.Values) {
				coin -= contents.Price;
			}
			return coin;
		}
	}
}
