/*
 * Keeps the coin display in step with the account's point balance. GetServerPoint runs on request
 * and whenever the app resumes. It reads point, pass date, subscription type and period-day count
 * from the account API into the shared AppData, or uses AppData's GetRegCoin and GetRegPeriodDay
 * when offline or on a failed response. It then calls SetCoinStatus, which picks a day-count or
 * unlimited layout for period services and a coin-count label with coin sprites otherwise. The
 * pass date, compared with today as a yyyyMMdd string, decides free-pass handling and the one-time
 * fading finish banner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class CoinManager : MonoBehaviour {

	// 보유 코인 저장 할 PrefsKey
	public const string LAST_COIN = "lastCoin";
	/// <summary>
	/// With no free pass and at least this many coins, every coin sprite is enabled; at zero coins
	/// all are hidden.
	/// </summary>
	private const int MAX_FREE_COIN = 3;

	public UILabel label;
	public List<UISprite> coinStatus;
	public UISprite coinPurchaseSymbol, coinSymbol, daySymbol;
	public UISprite finish;

	private AppData appData;

	private int acquireTime;

	private AppManager appManager;

	// 서버에서 포인트를 받아왔는지 여부
	private bool isInitPoint;

	/// <summary>
	/// Seconds left in the countdown shown by FreeCoinCharge; SetCoinChargeTime derives it as
	/// acquireTime minutes minus the given seconds, e.g. acquireTime 10 and chargeTime 90 give 600
	/// - 90 = 510, shown as 8:30.
	/// </summary>
	private int coinChargeTime;
	
	private bool isCharge;     // 포인트 충전이 필요하거나 진행중인지에 대한 플래그 값

	/// <summary>
	/// Starts true so the first refresh that finds the pass ending today shows the finish banner
	/// once; SetCoin also passes it to SetCoinStatus as the free-pass state.
	/// </summary>
	private bool freePassFlag = true;

	private void Awake() {
		appData = AppData.Instance;

		StartCoroutine(SetStartImage());
	}

	/// <summary>
	/// Unity calls this with false on resume; only then is the balance refetched, keeping the
	/// AppManager already stored.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus)
			return;
		GetServerPoint();
	}

	public void GetServerPoint() {
		GetServerPoint(null);
	}
	
	public bool IsInitPoint {
		get { return isInitPoint; }
	}

	/// <summary>
	/// The first non-null AppManager passed in is kept; later calls, including the parameterless
	/// overload, cannot replace or clear it.
	/// </summary>
	public void GetServerPoint(AppManager appManager) {
		if (this.appManager == null) {
			this.appManager = appManager;
		}

		if (AppData.IsOfflineMode) {
			appData.Coin = appData.GetRegCoin();
			appData.PeriodDayCount = appData.GetRegPeriodDay();
			SetCoinStatus(false);
			return;
		}

		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiAccount(), false, (string value) => {
			// A literal "error" or an empty body counts as a failed request: stored values are
			// used and isInitPoint is left unchanged.
			if (value == "error" || value == string.Empty) {
				appData.Coin = appData.GetRegCoin();
				appData.PeriodDayCount = appData.GetRegPeriodDay();
				SetCoinStatus(false);
				return;
			}
			
			
			
			JSONObject jsonObj = new JSONObject(value);
			appData.Coin = Util.ToIntJSon(jsonObj, "point");

			string subsPurchaseDate = Util.ToStringJSon(jsonObj, "purchaseDate");
			if (subsPurchaseDate != null && subsPurchaseDate != string.Empty) {
				appData.SubsPurchaseDate = DateTime.Parse(subsPurchaseDate);
			}

			string pass = Util.ToStringJSon(jsonObj, "pass");

			appData.PeriodDayCount = Util.ToIntJSon(jsonObj, "periodDayCount");

			string _subsType = Util.ToStringJSon(jsonObj, "subsType");

			if (_subsType != null) {
				// IsPeriod changes only when subsType is present: anything but "SUBS" counts as a
				// period pass unless periodDayCount is -1.
				appData.IsPeriod = _subsType != "SUBS" && appData.PeriodDayCount != -1;
			}

			// Both sides are eight-digit yyyyMMdd strings, so string order follows date order:
			// positive means the pass ends after today, zero means it ends today, negative means
			// it has expired.
			int b = pass.CompareTo(DateTime.Now.ToString("yyyyMMdd"));
			if (b >= 0) {
				SetCoinStatus(b >= 0);
				// Clearing the flag before starting the banner keeps later refreshes on the same
				// day from replaying it.
				if (b == 0 && freePassFlag) {
					freePassFlag = false;
					StartCoroutine("ShowFreePassFinish");
				}
				isInitPoint = true;
			} else {
				// With the pass expired, a positive balance shows coins normally; otherwise
				// SetCoin(0) stores zero and redraws, and the AppManager is asked to refresh its
				// panel.
				if (appData.Coin >= 1) {
					isCharge = false;
					StopFreeCoinCharge();
					SetCoinStatus(false);
					isInitPoint = true;
				} else {
					SetCoin(0);
					if (this.appManager != null) {
						this.appManager.Refresh();
					}
					isInitPoint = true;
				}
			}
		});
	}
	
	/// <summary>
	/// Holds the banner fully opaque for two seconds, then fades it in ten steps of 0.1 alpha, 0.1
	/// s apart, before deactivating it.
	/// </summary>
	IEnumerator ShowFreePassFinish() {

		finish.alpha = 1;
		Util.SetActive(finish, true);
		yield return new WaitForSeconds(2);

		for (int i = 0; i < 10; i++) {
			finish.alpha -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}

		Util.SetActive(finish, false);
	}

	private void StartFreeCoinCharge() {
	}
	
	private void StopFreeCoinCharge() {
	}

	public void SetFreePassFlag(bool isFreePass) {
		freePassFlag = isFreePass;
	}

	/// <summary>
	/// Negative values are ignored entirely; otherwise the count goes to AppData and is saved to
	/// PlayerPrefs under LAST_COIN before the display is redrawn.
	/// </summary>
	public void SetCoin(int coin)
	{
		if(coin < 0)
			return;

		appData.Coin = coin;
		PlayerPrefs.SetInt(LAST_COIN, coin);
		PlayerPrefs.Save();
		SetCoinStatus(freePassFlag);
	}

	/// <summary>
	/// Counts coinChargeTime down once per second, showing unpadded minutes and two-digit seconds
	/// (75 becomes 1:15), then refetches the balance at zero.
	/// </summary>
	IEnumerator FreeCoinCharge() {
		// 무료통화를 충전할 수 없는 시점이므로 버튼이 비활성화 되어야 한다
		SetCoinStatus(false);
		
		isCharge = true;

		int minute = 0;
		int second = 0;
		
		while(coinChargeTime > 0) {
			yield return new WaitForSeconds(1f);
			coinChargeTime--;
			minute = coinChargeTime / 60 ;
			second = coinChargeTime % 60;

			label.text = minute.ToString("0") + ":" + second.ToString("00");
		}

		GetServerPoint();
	}

	private void SetCoinChargeTime(int chargeTime) {
		coinChargeTime = acquireTime * 60 - chargeTime;
	}

	private void SetCoinStatus(bool isFreepass) {
		// 무료 서비스인지 유료서비스인지 구분한다. 무료서비스일 경우 유료서비스 같은 보유 코인수만큼 표현해줄 필요가 없기 때문에 이미지를 바꾸어 준다.
		if (appData.IsPeriodService) {
			string marketName = ExternalInterface.Instance.GetMarket();
			string globalId = ExternalInterface.Instance.GetGlobalId();

			// Market "N" or global id "CN" takes precedence over IsPeriod and swaps the coin
			// symbol to the ticket sprite with a D-day label.
			if (marketName == "N" || globalId == "CN") {
				StartCoroutine(SetNaverImage());
			} else if (appData.IsPeriod) {
				StartCoroutine(SetPeriodImage());
			} else {
				StartCoroutine(SetElseMarketImage());
			}
			return;
		}
		
		
		Util.SetActive(daySymbol, false);
		Util.SetActive(label, true);

		// The label leaves out PororoFreePoint, e.g. Coin 5 with PororoFreePoint 2 shows 3, while
		// the thresholds below use the full Coin.
		label.text = (appData.Coin - appData.PororoFreePoint).ToString();

		if (appData.Coin >= MAX_FREE_COIN) {
			if (isFreepass) {
				// do nothing
			} else {
				SetCoinEnable(true);
			}
		} else {
			if (appData.Coin == 0) {
				SetCoinEnable(false);
			} else {
				StartCoroutine(SetCoinEnable(appData.Coin, true));
			}
		}
	}

	public void SetUICoin(int coin)
	{
		label.text = coin.ToString("0");
	}

	/// <summary>
	/// Steps the label one unit per frame toward Coin minus PororoFreePoint; if the label is not
	/// numeric it is set to the target and counting restarts from zero.
	/// </summary>
	IEnumerator CoinAnimation() {
		
		int curCoin = 0;
		if (int.TryParse(label.text, out curCoin)) {
			curCoin = int.Parse(label.text);
		} else {
			label.text = (appData.Coin - appData.PororoFreePoint).ToString();
		}
		
		if (curCoin < appData.Coin - appData.PororoFreePoint) {
			while (curCoin < appData.Coin - appData.PororoFreePoint) {
				curCoin++;
				yield return null;
				label.text = curCoin.ToString();
			}
		} else if (curCoin > appData.Coin - appData.PororoFreePoint) {
			while (curCoin > appData.Coin - appData.PororoFreePoint) {
				curCoin--;
				yield return null;
				label.text = curCoin.ToString();
			}
		}
	}

	/// <summary>
	/// After a frame, gives every slot its numbered sprite (obj_coin_1, obj_coin_2, …) from the
	/// Contents atlas and the same active state.
	/// </summary>
	IEnumerator SetCoinEnable(int coinCount, bool isEnable) {

		yield return null;
    	for (int i = 0; i < coinStatus.Count; i++) {
			Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), coinStatus[i], "obj_coin_" + (i + 1));
			NGUITools.SetActive(coinStatus[i].gameObject, isEnable);
		}
		yield return null;
	}

	private void SetCoinEnable(bool isEnable) {
		StartCoroutine(SetCoinEnable(coinStatus.Count, isEnable));
	}
	

	/// <summary>
	/// Drops the PororoFreePoint deduction and redraws through SetCoin, which also saves the
	/// unchanged Coin.
	/// </summary>
	public void AddCoin()
	{
		appData.PororoFreePoint = 0;
		SetCoin(appData.Coin);
	}

	IEnumerator SetNaverImage() {
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), coinSymbol, "bt_go_ticket");

		label.text = "D - " + appData.PeriodDayCount;
		SetCoinEnable(true);
		yield return null;
	}

	IEnumerator SetPeriodImage() {
		label.text = "D - " + appData.PeriodDayCount;
		SetCoinEnable(true);
		yield return null;
	}
	
	/// <summary>
	/// Unlimited layout: the day symbol shows the unlimited sprite, the coin symbol shows the
	/// go-coin sprite, and the numeric label is hidden.
	/// </summary>
	IEnumerator SetElseMarketImage() {
		Debug.Log("SET ELSE MARKET IMAGE");
		daySymbol.atlas = Resources.Load<UIAtlas>("Atlas/Main");
		coinSymbol.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
		daySymbol.spriteName = "obj_coin_unlimited";
		daySymbol.MakePixelPerfect();
		Util.SetActive(daySymbol, true);
		coinSymbol.spriteName = "bt_go_coin";
		coinSymbol.MakePixelPerfect();
		label.gameObject.SetActive(false);
		SetCoinEnable(true);
		yield return null;
	}

	/// <summary>
	/// Started from Awake so both symbols have sprites before any balance arrives.
	/// </summary>
	IEnumerator SetStartImage() {
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), coinPurchaseSymbol, "obj_coin_deco");
		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Contents"), coinSymbol, "bt_go_coin");
		yield return null;
	}

}
