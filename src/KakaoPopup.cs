/*
 * Shows KakaoCount and KakaoMax from AppData as "count / max" at 1.2x label scale; both buttons
 * destroy the popup.
 */
using UnityEngine;

public class KakaoPopup : MonoBehaviour {
    public UILabel label;

    void Start() {
        label.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
        label.text = AppData.Instance.KakaoCount + " / " + AppData.Instance.KakaoMax;
    }


    public void Close()
    {
        DestroyObject(gameObject);
    }

    public void  RecommendedKakao() {
        Close();
    }
}
