/*
 * Represents one keypad key. SetInfo links the key to its KeypadPanel and picks its sprite from
 * the Keypad atlas by the key's KeypadButton value. Select forwards that value to the panel, which
 * plays the clip and shows the row highlight.
 */
using UnityEngine;

public class KeyNumber : MonoBehaviour
{
    public KeypadButton keypadButton;
    public UISprite keypadBtnImg;
    private KeypadPanel manager;

    /// <summary>
    /// Must run before Select, because Select calls through manager; KeypadPanel.Start calls it for
    /// every key in its keyList. A button value not matched below leaves spriteName empty.
    /// </summary>
    public void SetInfo(KeypadPanel manager)
    {
        this.manager = manager;
        keypadBtnImg.atlas = Resources.Load<UIAtlas>("Atlas/Keypad");

        string spriteName = string.Empty;
        if (keypadButton == KeypadButton.Key0)
            spriteName = "bt_num_0";
        else if (keypadButton == KeypadButton.Key1)
            spriteName = "bt_num_1";
        else if (keypadButton == KeypadButton.Key2)
            spriteName = "bt_num_2";
        else if (keypadButton == KeypadButton.Key3)
            spriteName = "bt_num_3";
        else if (keypadButton == KeypadButton.Key4)
            spriteName = "bt_num_4";
        else if (keypadButton == KeypadButton.Key5)
            spriteName = "bt_num_5";
        else if (keypadButton == KeypadButton.Key6)
            spriteName = "bt_num_6";
        else if (keypadButton == KeypadButton.Key7)
            spriteName = "bt_num_7";
        else if (keypadButton == KeypadButton.Key8)
            spriteName = "bt_num_8";
        else if (keypadButton == KeypadButton.Key9)
            spriteName = "bt_num_9";
        else if (keypadButton == KeypadButton.KeyStar)
            spriteName = "bt_num_asterisk";
        else if (keypadButton == KeypadButton.KeySharp)
            spriteName = "bt_num_crosshatch";

        keypadBtnImg.spriteName = spriteName;
    }

    void Select()
    {
        manager.PlaySound(keypadButton);
    }
}
