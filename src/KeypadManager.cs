/*
 * Keypad menu that shows itself only for MenuType.Keypad and plays each key's sound. It keeps the
 * clip list currently selected on KeypadPanel; the left and right buttons copy the panel's newly
 * selected list here. Each key press through the panel plays a clip from this list on the attached
 * AudioSource.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeypadManager : BasePanelManager
{
    private List<KeyNumber> keyList;
    public KeypadPanel keypadpanel;
    private List<AudioClip> audioList = new List<AudioClip>();
    private List<string> audioListName = new List<string>();
    private InstanceDB iDB;
    public UISprite leftBtn;
    public UISprite leftBtnBg;
    public UISprite rightBtn;
    public UISprite rightBtnBg;

    public override void SetAppManager(AppManager appManager)
    {
        base.SetAppManager(appManager);
    }

    /// <summary>
    /// Closing calls appManager.VolumeUpDown(true); opening calls it with false and reapplies the
    /// arrow button sprites.
    /// </summary>
    void OnDisable()
    {
        appManager.VolumeUpDown(true);
    }

    void OnEnable()
    {
        appManager.VolumeUpDown(false);
        SetIconImage();
    }

    public void GetSoundList()
    {
        audioList = keypadpanel.GetSoundList();
    }

    public void SelectAudioSetRight()
    {
        audioList = keypadpanel.SelectAudioListRight();
    }

    public void SelectAudioSetLeft()
    {
        audioList = keypadpanel.SelectAudioListLeft();
    }

    public override void PororoCall(CTPororoPhone character)
    {
        // An incoming call hides the keypad.
        gameObject.SetActive(false);
    }

    public override void PickUp()
    {

    }

    public override void HangUp(MenuType menuType)
    {
        this.gameObject.SetActive(menuType == MenuType.Keypad);
    }

    public void PlaySound(KeypadButton keyButton)
    {
        Debug.Log((int) keyButton);
        // A panLevel of 0 plays the clip as 2D sound. The clip is taken from index (int)
        // keyButton, so the list needs a clip at every button value's index.
        audio.panLevel = 0f;
        audio.clip = audioList[(int) keyButton];
        audio.Play();
    }

    public override void OpenMenu(MenuType menuType)
    {
        gameObject.SetActive(menuType == MenuType.Keypad);
    }

    void SetIconImage()
    {
        UIAtlas icons = Resources.Load<UIAtlas>("Atlas/Keypad");
        leftBtn.atlas = icons;
        leftBtnBg.atlas = icons;
        rightBtn.atlas = icons;
        rightBtnBg.atlas = icons;

        leftBtn.spriteName = "bt_keypad_left";
        leftBtnBg.spriteName = "bt_keypad_left_0";
        rightBtn.spriteName = "bt_keypad_right";
        rightBtnBg.spriteName = "bt_keypad_right_0";
    }

    public KeySoundList GetDefaultKeypadSound()
    {
        return appManager.GetDefaultKeypadSound();
    }
}
