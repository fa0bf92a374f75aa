using UnityEngine;
using System.Collections;

/// <summary>
/// Sets the blind background sprite each time it is enabled.
/// </summary>
public class Blind : MonoBehaviour {

    public UISprite background;

    void OnEnable()
    {
        StartCoroutine(blindImageSetting());
    }

    IEnumerator blindImageSetting()
    {
        background.atlas = Resources.Load<UIAtlas>("Atlas/Contents");
        background.spriteName = "blind_20";

        yield return null;
    }
}
