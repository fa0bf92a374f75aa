/*
 * Shows the gift-jar reward: SetInfos starts the image setup and two star-blink coroutines, and
 * Close defers to DelayFreePoint, which grants the reward, fades the panel and then closes. While
 * the pass guide is still open, or no free-point code exists, the 30-coin art shows; otherwise the
 * FreePoint amount and the free-coin message show. The grant uses AddCoin and AddFirstCoin while
 * the guide is open, and the event reward plus a server report once it is closed and a code
 * exists.
 */
using UnityEngine;
using System.Collections;

public class GitfJarPopup : CommonMessagePopup {
    /// <summary>
    /// Per-frame scale step for CoinPangPang: 20 frames take the coin from 1.0 to 1.1.
    /// </summary>
    const float COIN_ADDED = 0.005f;
    PopupManager popupManager;

    public UITexture coinText;
    public UITexture shiningStar;
    public UITexture fullStar;
    public UITexture coinThirty;
    private int dayCountPoint;
    private bool isClosing;

    public void SetInfos(PopupManager popupManager)   {
        this.popupManager = popupManager;
        SetPopupManager(popupManager);
        SetBackground("popup_gift.png");
        StartCoroutine(SetSpriteImage());
        StartCoroutine(ShingingStar(shiningStar));
        StartCoroutine(ShingingStar(fullStar));
        ShowSprites();
    }

    protected override void CommonOk()   {
        Close();
    }


    /// <summary>
    /// Closing is deferred to a coroutine that credits coins and fades out first; the real close
    /// happens at the end of DelayFreePoint. A second OK or Close meanwhile does nothing.
    /// </summary>
    public override void Close()  {
        if (isClosing) return;
        isClosing = true;
        StartCoroutine(DelayFreePoint());
    }

    /// <summary>
    /// Alpha moves 0.25 every 0.1 s, rising while fadeIn is false until it reaches 1, then falling
    /// until exactly 0, with a 0.2 s pause at each turn.
    /// </summary>
    IEnumerator ShingingStar(UITexture star) {
        bool fadeIn = false;
        while (true) {
            yield return new WaitForSeconds(0.1f);
            if (fadeIn) star.alpha -= 0.25f;
            else star.alpha += 0.25f;

            if (star.alpha >= 1f || star.alpha == 0f) {
                fadeIn = !fadeIn;
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    IEnumerator DelayFreePoint() {
        // Swaps the message texture to "gift_coin_10.png" before the one-second wait, so the
        // reward art shows while the popup is still opaque.
        Util.SetTexture(message, SetGiftCoinImage(10));

        yield return new WaitForSeconds(1f);
        if (!AppData.Instance.IsPassGuideClose) {
            popupManager.AddCoin();
            popupManager.AddFirstCoin();
        } else {
            //패스 구매후 구매패스보상(2차)
            if (FreeEventManager.Instance.FreePointCode != string.Empty) {
                FreeEventManager.Instance.RewardFreePoint();
                popupManager.SendRewardServer(FreeEventManager.Instance.FreePointCode, "0");
            }     
        }


        UIPanel panel = GetComponent<UIPanel>();

        // Lowers alpha by 0.05 each frame, so a fully opaque panel fades out in 20 frames, with
        // the sprites layer kept in step.
        while (panel.alpha > 0f) {
            yield return null;
            panel.alpha -= 0.05f;
            sprites.alpha = panel.alpha;

        }
        base.Close();
    }

    /// <summary>
    /// Nothing in the app starts it; if started, it pulses the coin scale between 1.0 and 1.1
    /// forever.
    /// </summary>
    IEnumerator CoinPangPang() {
        bool fadeIn = false;
        while (true) {
            yield return null;
            if (fadeIn) coinThirty.transform.localScale -= new Vector3(COIN_ADDED, COIN_ADDED, COIN_ADDED);
            else coinThirty.transform.localScale += new Vector3(COIN_ADDED, COIN_ADDED, COIN_ADDED);

            if (coinThirty.transform.localScale.x >= 1.1f || coinThirty.transform.localScale.x <= 1f) {
                fadeIn = !fadeIn;
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    private string SetGiftCoinImage(int dayCount) {
        // Zero gives null instead of a file name; e.g. 10 gives "gift_coin_10.png".
        if (dayCount == 0) return null;
        return "gift_coin_" + dayCount + ".png";
    }

    private void SetGiftTexture(UITexture texture, string imagePath) {
        // Hidden until the cached image arrives in the callback.
        texture.alpha = 0f;
        Util.GetCacheImage(imagePath, value => {
            texture.mainTexture = value;
            Util.SetImage(texture);
            texture.MakePixelPerfect();
        });
    }

    IEnumerator SetSpriteImage() {
        string coinImage = "bt_gift_xxcoin.png";
        string infoImage = "txt_gift.png";
        if (!AppData.Instance.IsPassGuideClose || FreeEventManager.Instance.FreePointCode == string.Empty) {
            coinImage = coinImage.Replace("xx", "30");
        } else {
            coinImage = coinImage.Replace("xx", FreeEventManager.Instance.FreePoint.ToString());
            infoImage = ImgInfo.Instance.free_coin_message;
        }
        Util.SetTexture(coinThirty, coinImage);
        SetGiftTexture(coinText, infoImage);
        Util.SetTexture(shiningStar, "effect_gift_coin_1.png");
        Util.SetTexture(fullStar, "effect_gift_coin_2.png");
        // Everything above runs inside the StartCoroutine call, before this single yield.
        yield return null;
    }
}
