/*
 * Builds the free-pass tab of the shop. Each OpenSubMenu call first picks the header image from
 * the market and period-service state and, during period service, writes a year, month and day
 * into three labels. Then only the tab whose type matches continues, and only until one product
 * has passed the filters, to place and clip the grid by global id and add one item prefab per
 * qualifying JSON product. Items call PurchaseMenu back, and OnEnable and OnDisable show or hide
 * the date labels.
 */
using System;
using UnityEngine;



public class MainPurchasFreePassMenu : MainPurchaseSubMenu {

    public UIGrid freePassGrid;
    public GameObject freepassItem;
    public GameObject freepassNaverItem;
    public GameObject freepassBigItem;
    public GameObject freepassPeriodItem;

    public GameObject cancelSubs;
    public UITexture freePassDate;
    public UILabel freeYear;
    public UILabel freeMonth;
    public UILabel freeDay;


    /// <summary>
    /// 정기권 구매날짜, 2014년 이전이면 현재 기준으로 계산함
    /// </summary>
    /// <returns></returns>
    DateTime GetSubsDate()
    {
        // E.g. with PeriodDayCount 12 and no stored date from 2014 on, the result is today minus
        // 18 days, the same formula the SG and CN branches use.
        if (AppData.Instance.SubsPurchaseDate.Year < 2014)
        {
            return DateTime.Now.AddDays(AppData.Instance.PeriodDayCount - 30);
        }
        else
        {
            return AppData.Instance.SubsPurchaseDate;
        }
    }



    public override void OpenSubMenu(MainPurchaseType mainPurchaseType, JSONObject json) {
        // The stop-payment button is only shown on T market during period service.
        if (Util.IsTMarket() && AppData.Instance.IsPeriodService) 
        {
            Util.SetTexture(cancelSubs.GetComponent<UITexture>(), "purchase_stop.png");
            NGUITools.SetActive(cancelSubs, true);
        }

        // The global id drives the date branch, the grid layout and the prefab choice below.
        string gid = ExternalInterface.Instance.GetGlobalId(); ;

        // Market "N" uses its own header files; each market shows txt_3 during period service and
        // txt_2 otherwise.
        if (ExternalInterface.Instance.GetMarket() == "N")
        {
            if (AppData.Instance.IsPeriodService)
            {
                Util.SetTexture(freePassDate, "shop_top_txt_3_naver.png");
            }
            else
            {
                Util.SetTexture(freePassDate, "shop_top_txt_2_naver.png");
            }
        }
        else
        {
            if (AppData.Instance.IsPeriodService)
            {
                Util.SetTexture(freePassDate, "shop_top_txt_3.png");
            }
            else
            {
                Util.SetTexture(freePassDate, "shop_top_txt_2.png");
            }
        }


        // Branch order matters: SG without IsPeriod, then CN in any case, then market N without
        // IsPeriod, with the stored purchase date as the fallback.
        if (AppData.Instance.IsPeriodService)
        {
            string market = ExternalInterface.Instance.GetMarket();

            //sg강제, 최초
            if (gid == "SG" && AppData.Instance.IsPeriod == false)
            {
                // E.g. 10 remaining days yields the date 20 days before today; the "00" format
                // pads month 3 to "03".
                DateTime sgdate = DateTime.Now.AddDays(AppData.Instance.PeriodDayCount - 30);

                freeYear.text = sgdate.Year.ToString();
                freeMonth.text = sgdate.Month.ToString("00");
                freeDay.text = sgdate.Day.ToString("00");
            }
            else if (gid == "CN")
            {
                DateTime cnsubsdate = DateTime.Now;
                cnsubsdate = cnsubsdate.AddDays(AppData.Instance.PeriodDayCount - 30);

                freeYear.text = cnsubsdate.Year.ToString();
                freeMonth.text = cnsubsdate.Month.ToString("00");
                freeDay.text = cnsubsdate.Day.ToString("00");

                // When IsPeriod is set, CN shifts the three labels left to x -200, -110 and -40;
                // otherwise they keep their scene positions.
                if (AppData.Instance.IsPeriod)
                {
                    freeYear.transform.localPosition = new Vector3(-200f, 438f, 10f);
                    freeMonth.transform.localPosition = new Vector3(-110f, 438f, 10f);
                    freeDay.transform.localPosition = new Vector3(-40f, 438f, 10f);
                }

            }
            else if (market == "N" && AppData.Instance.IsPeriod == false)
            {
                DateTime nsubsdate = DateTime.Now;
                // Unlike SG and CN, market N adds the full PeriodDayCount, so 10 days gives a date
                // 10 days ahead.
                nsubsdate = nsubsdate.AddDays(AppData.Instance.PeriodDayCount);

                freeYear.text = nsubsdate.Year.ToString();
                freeMonth.text = nsubsdate.Month.ToString("00");
                freeDay.text = nsubsdate.Day.ToString("00");

                freeYear.transform.localPosition = new Vector3(-200f, 438f, 10f);
                freeMonth.transform.localPosition = new Vector3(-110f, 438f, 10f);
                freeDay.transform.localPosition = new Vector3(-42f, 438f, 10f);
            }
            else
            {
                // Fallback to the stored purchase date, with the labels placed further right at x
                // -140, -55 and 15.
                DateTime subsdate = GetSubsDate();
                freeYear.text = subsdate.Year.ToString();
                freeMonth.text = subsdate.Month.ToString("00");
                freeDay.text = subsdate.Day.ToString("00");

                freeYear.transform.localPosition = new Vector3(-140f, 438f, 10f);
                freeMonth.transform.localPosition = new Vector3(-55f, 438f, 10f);
                freeDay.transform.localPosition = new Vector3(15f, 438f, 10f);
            }

        }

        // The date work above runs for every tab type; from here on only the matching tab
        // continues, and the others are hidden.
        isActive = this.mainPurchaseType == mainPurchaseType;
        gameObject.SetActive(isActive);
        if (isActive == false) return;
        // Once a product has passed the filters, later opens return here so the grid is not filled
        // twice; if none passed, the next open retries.
        if (dataloadSuccess == true) return;
        // A null product list or the JSON null value leaves the tab visible but empty.
        if (json == null || json.ToString() == "Null") return;

        GameObject gridGO = freePassGrid.gameObject;
        // Grid offset and clip window depend on the global id; EN, SG and T market share y -150
        // with an unshifted 700 by 840 clip.
        if (gid == "CN")
        {
            Debug.Log("freepassgridgameObject 1");
            gridGO.transform.localPosition = new Vector3(0f, 140f, 0);
            gridGO.GetComponent<UIPanel>().clipRange = new Vector4(0f, -300f, 700f, 840f);
        }
        else if (gid == "EN" || gid == "SG")
        {
            Debug.Log("freepassgridgameObject 1");
            gridGO.transform.localPosition = new Vector3(0f, -150, 0);
            gridGO.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 700f, 840f);
        }
        else if (!Util.IsTMarket())
        {
            Debug.Log("freepassgridgameObject 1");
            gridGO.transform.localPosition = new Vector3(0f, 30f, 0);
            gridGO.GetComponent<UIPanel>().clipRange = new Vector4(0f, -200f, 700f, 840f);
        }
        else
        {
            Debug.Log("freepassgridgameObject 1");
            gridGO.transform.localPosition = new Vector3(0f, -150, 0);
            gridGO.GetComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 700f, 840f);
        }

        foreach (JSONObject jsonItem in json.list)
        {
            //일반정기권은 스킵(패키지 이용권임)
            if (Util.ToStringJSon(jsonItem, "id") == TxtInfo.Instance.pororo_subsId)
            {
                continue;
            }

            //월정액은 스킵(패키지 이용권임)
            if (Util.ToStringJSon(jsonItem, "id") == TxtInfo.Instance.pororo_periodId)
            {
                continue;
            }
            Util.Log(uiKey + ":" + Util.ToStringJSon(jsonItem, "id"));
            // Skips ids for which PointPurchaseView is true and products whose type differs from
            // this menu's uiKey; products without an image are skipped next.
            if (TxtInfo.Instance.PointPurchaseView(Util.ToStringJSon(jsonItem, "id")) || (uiKey != Util.ToStringJSon(jsonItem, "type"))) continue;
            if (Util.ToStringJSon(jsonItem, "image") == string.Empty) continue;


            // Prefab choice: Google or T market picks by global id, Apple market always uses
            // freepassItem, and every other market uses freepassNaverItem at y -200.
            if (Util.IsGoogleMarket() || Util.IsTMarket())
            {
                //이용권 구매 로직(tMarket일 경우에는 정기권이 아닌 이용권 노출이 정기권임)
                if (gid == "SG" || gid == "EN")
                {
                    Debug.Log("CN SG market");
                    // SG and EN get the large prefab placed at y -200.
                    GameObject goBigItem = NGUITools.AddChild(freePassGrid.gameObject, freepassBigItem);
                    goBigItem.GetComponent<MainPurchaseFreePassItem>().SetInfos(this, new MainPurchaseItem(jsonItem));
                    goBigItem.transform.localPosition = new Vector3(0f, -200f, 0f);

                }
                else if (gid == "CN")
                {
                    Debug.Log("Else Market");
                    GameObject goBigItem = NGUITools.AddChild(freePassGrid.gameObject, freepassNaverItem);
                    goBigItem.GetComponent<MainPurchaseFreePassItem>().SetInfos(this, new MainPurchaseItem(jsonItem));
                    goBigItem.transform.localPosition = new Vector3(0f, -200f, 0f);
                }
                else
                {

                    // A global id other than SG, EN, CN or KR adds no item here, yet still sets
                    // dataloadSuccess below.
                    if (gid == "KR")
                    {
                        Debug.Log(TxtInfo.Instance.pororo_subsId + name);


                        MainPurchaseItem tItem = new MainPurchaseItem(jsonItem);
                        Debug.Log("FREE PASS ITEM id : " + tItem.Id + ", inappid : " + tItem.InAppId);

                        GameObject goBigItem = NGUITools.AddChild(freePassGrid.gameObject, freepassItem);

                        goBigItem.GetComponent<MainPurchaseFreePassItem>().SetInfos(this, tItem);


                        // Runs for each KR item on T market during period service, so the first
                        // CancelSubsItem under the grid ends up bound to the last qualifying
                        // product.
                        if (Util.IsTMarket() && AppData.Instance.IsPeriodService)
                        {
                            //월이용권 구매 해지버튼 설정
                            freePassGrid.gameObject.GetComponentInChildren<CancelSubsItem>().SetInfos(this, new MainPurchaseItem(jsonItem));
                        }


                        // Only T market moves the item to the grid origin; other markets keep the
                        // prefab's position.
                        if (Util.IsTMarket() == false)
                        {
                            Debug.Log("NO TMARKET");

                        }
                        else
                        {
                            goBigItem.transform.localPosition = new Vector3(0f, 0f, 0f); ;
                            Debug.Log("TMARKET");
                        }
                    }
                }

            }
            else if (Util.IsAppleMarket())
            {
                Debug.Log(TxtInfo.Instance.pororo_subsId + name);

                MainPurchaseItem tItem = new MainPurchaseItem(jsonItem);
                Debug.Log("FREE PASS ITEM id : " + tItem.Id + ", inappid : " + tItem.InAppId);

                GameObject goBigItem = NGUITools.AddChild(freePassGrid.gameObject, freepassItem);

                goBigItem.GetComponent<MainPurchaseFreePassItem>().SetInfos(this,tItem);
                if (Util.IsTMarket() && AppData.Instance.IsPeriodService)
                {
                    //월이용권 구매 해지버튼 설정
                    freePassGrid.gameObject.GetComponentInChildren<CancelSubsItem>().SetInfos(this, new MainPurchaseItem(jsonItem));
                }
            }                    
            else
            {
                Debug.Log("Else Market");
                GameObject goBigItem = NGUITools.AddChild(freePassGrid.gameObject, freepassNaverItem);
                goBigItem.GetComponent<MainPurchaseFreePassItem>().SetInfos(this, new MainPurchaseItem(jsonItem));
                goBigItem.transform.localPosition = new Vector3(0f, -200f, 0f);
            }

            // Set for each product that reaches this point, even when the branch above added
            // nothing.
            dataloadSuccess = true;
        }
        // Asks the UIGrid to relayout on its next update, even when no item was added.
        freePassGrid.repositionNow = true;
    }



    // 정기권 서비스일 때 날짜 표시
    void OnEnable()
    {
        if (AppData.Instance.IsPeriodService)
        {
            DateOnOff(true);
        }
    }

    // 정기권 탭이 아닌 곳에서 날짜 표시 안뜨게 함
    void OnDisable()
    {
        DateOnOff(false);
    }


    /// <summary>
    /// Called by MainPurchaseFreePassItem.PurchaseMenu after its period-service check; forwards
    /// straight to the inherited Purchase.
    /// </summary>
    public override void PurchaseMenu(MainPurchaseItem mainPurchaseItem) {
        Purchase(mainPurchaseItem);
    }

    /// <summary>
    /// Toggles the year, month and day label objects together.
    /// </summary>
    public void DateOnOff(bool OnOff)
    {
        Util.Log("DateOnOff : " + OnOff);
        freeYear.gameObject.SetActive(OnOff);
        freeMonth.gameObject.SetActive(OnOff);
        freeDay.gameObject.SetActive(OnOff);
    }



    /// <summary>
    /// 월자동결재멈추기 버튼 입력
    /// </summary>
    public void CancelSubscription(MainPurchaseItem mainPurchaseItem)
    {
        // Hands the item to MainPurchasePopup, which opens the cancel popup and then closes the
        // shop.
        mainPurchasePopup.CancelSubscription(mainPurchaseItem);
    }
}
