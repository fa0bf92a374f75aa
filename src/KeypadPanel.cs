/*
 * Keypad view that keeps several sound sets, each paired by index with a KeypadSetter showing that
 * set's background. Start puts the default set from KeypadManager into slot 0, loads every
 * background, hands the first set to the manager and links each KeyNumber to this panel. A key
 * press makes the manager play the clip and flashes a highlight over that key's row. The left and
 * right buttons cycle through the sets and return the new clip list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class KeypadPanel : MonoBehaviour
{
    /// <summary>
    /// Vertical distance between keypad rows: the highlight sits at y = 130 for the top row and
    /// 140, 280 or 420 lower for the next rows.
    /// </summary>
    private const float BASE_HEIGHT = 140f;
    private const string E123 = "effect_num_1_2_3";
    private const string E456 = "effect_num_4_5_6";
    private const string E789 = "effect_num_7_8_9";
    private const string ES0S = "effect_num_a_0_c";
    public List<KeySoundList> soundList;
    public List<KeypadSetter> setterList;
    public List<KeyNumber> keyList;
    public KeypadManager keypadmanager;
    public UITexture background;
    public UISprite buttonEffect;
    private string keypadFlag;
    /// <summary>
    /// Shared index into soundList and setterList; it starts at 0 to match the SetBackground(0)
    /// call in Init.
    /// </summary>
    private int audioListIndex = 0;
    private List<AudioClip> audioList = new List<AudioClip>();

    // Use this for initialization

    private void Init()
    {
        KeySoundList defaultKeypadSound = keypadmanager.GetDefaultKeypadSound();
        // Overwrites slot 0 of the inspector list, so the first set shown is the default one.
        soundList[0] = defaultKeypadSound;
        SetAtlasAndImage();
        Util.SetTexture(background, "bg_keypad.png");

        audioList = soundList[0].GetSoundList();
        SetBackground(0);
        // Called last, so the manager copies audioList after it already points at slot 0.
        keypadmanager.GetSoundList();
    }

    void Start()
    {
        Debug.Log("panel INIT");
        Init();
        foreach (KeyNumber key in keyList)
        {
            key.SetInfo(this);
        }
    }

    public void PlaySound(KeypadButton keybutton)
    {
        keypadmanager.PlaySound(keybutton);
        // Stopping the running fade first restarts the highlight on quick presses, so two fades
        // never change the same sprite.
        StopAllCoroutines();
        StartCoroutine(ShowButtonEffect(keybutton));
    }

    private IEnumerator ShowButtonEffect(KeypadButton keyButton)
    {
        float effectY = 130f;
        buttonEffect.atlas = Resources.Load<UIAtlas>("Atlas/Keypad");

        // Rows map to y: keys 1-3 at 130, 4-6 at -10, 7-9 at -150, and 0, * and # at -290. A value
        // not listed keeps the previous sprite at 130.
        switch (keyButton)
        {
            case KeypadButton.Key1:
            case KeypadButton.Key2:
            case KeypadButton.Key3:
                buttonEffect.spriteName = E123;
                break;
            case KeypadButton.Key4:
            case KeypadButton.Key5:
            case KeypadButton.Key6:
                effectY -= BASE_HEIGHT;
                buttonEffect.spriteName = E456;
                break;
            case KeypadButton.Key7:
            case KeypadButton.Key8:
            case KeypadButton.Key9:
                effectY -= 280f;
                buttonEffect.spriteName = E789;
                break;
            case KeypadButton.Key0:
            case KeypadButton.KeyStar:
            case KeypadButton.KeySharp:
                effectY -= 420f;
                buttonEffect.spriteName = ES0S;
                break;
        }

        Vector3 v = buttonEffect.transform.localPosition;
        buttonEffect.transform.localPosition = new Vector3(v.x, effectY, v.z);
        buttonEffect.alpha = 0f;
        buttonEffect.gameObject.SetActive(true);
        bool fadeIn = false;
        // Alpha rises by 0.25 a frame from 0 and reaches 1 on the fourth step. It then holds for
        // 0.2 s and falls by 0.25 a frame, reaching 0 on the eighth step.
        for (int i = 0; i < 9; i ++)
        {
            yield return null;
            if (fadeIn)
            {
                buttonEffect.alpha -= 0.25f;
            }
            else
            {
                buttonEffect.alpha += 0.25f;
            }
            if (buttonEffect.alpha >= 1f)
            {
                fadeIn = !fadeIn;
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    public List<AudioClip> GetSoundList()
    {
        return audioList;
    }

    /// <summary>
    /// Finds the first setter with this type and uses the set at the same index; with no match,
    /// audioList stays as it was.
    /// </summary>
    public List<AudioClip> SetSoundList(KeypadSoundType stype)
    {
        for (int i = 0; i < setterList.Count; i ++)
        {
            KeypadSetter setter = setterList[i];
            if (setter.GetKeypadSoundType() == stype)
            {
                audioList = soundList[i].soundList;
                break;
            }
        }
        return audioList;
    }

    public List<AudioClip> SelectAudioListRight()
    {
        // Wraps forward, e.g. with four sets index 3 goes to 4 and then back to 0.
        audioListIndex++;
        if (audioListIndex == soundList.Count)
        {
            audioListIndex = 0;
        }
        if (audioListIndex < 0)
        {
            audioListIndex = soundList.Count - 1;
        }
        audioList = soundList[audioListIndex].GetSoundList();
        SetBackground(audioListIndex);
        return audioList;
    }

    public List<AudioClip> SelectAudioListLeft()
    {
        // Wraps backward, e.g. index 0 goes to -1 and then to Count - 1.
        audioListIndex--;
        if (audioListIndex == soundList.Count)
        {
            audioListIndex = soundList.Count - 2;
        }
        if (audioListIndex < 0)
        {
            audioListIndex = soundList.Count - 1;
        }
        audioList = soundList[audioListIndex].GetSoundList();
        SetBackground(audioListIndex);
        return audioList;
    }

    public void SetBackground(int index)
    {
        // Activates only the setter at index and deactivates every other one.
        for (int i = 0; i < setterList.Count; i ++)
        {
            if (i == index)
            {
                NGUITools.SetActive(setterList[i].gameObject, true);
            } else
            {
                NGUITools.SetActive(setterList[i].gameObject, false);
            }
        }
    }

    private void SetAtlasAndImage()
    {
        for (int i = 0; i < setterList.Count; i ++)
        {
            Util.SetTexture(setterList[i].GetComponent<UITexture>(), GetKeyPadSoundType(setterList[i]));
        }
    }

    private string GetKeyPadSoundType(KeypadSetter setter)
    {
        // Texture file for each sound type; any other type falls back to the Piano image.
        switch (setter.SoundType)
        {
            case KeypadSoundType.Piano:
                return "keypad_3.png";
            case KeypadSoundType.Percussion:
                return "keypad_4.png";
            case KeypadSoundType.Phone:
                return "keypad_1.png";
            case KeypadSoundType.Xylophone:
                return "keypad_2.png";
            default:
                return "keypad_3.png";
        }
    }


}
