/*
 * Marks one sound set's background by KeypadSoundType. Each time the object is enabled, it reloads
 * background with the same file mapping as KeypadPanel.GetKeyPadSoundType; an unmatched type loads
 * nothing.
 */
using UnityEngine;

public class KeypadSetter : MonoBehaviour
{
    public KeypadSoundType SoundType;
    public UITexture background;

    public KeypadSoundType GetKeypadSoundType()
    {
        return SoundType;
    }

    void OnEnable()
    {
        if (SoundType == KeypadSoundType.Phone)
        {
            Util.SetTexture(background, "keypad_1.png");
        }
        else if (SoundType == KeypadSoundType.Piano)
        {
            Util.SetTexture(background, "keypad_3.png");
        }
        else if (SoundType == KeypadSoundType.Xylophone)
        {
            Util.SetTexture(background, "keypad_2.png");
        }
        else if (SoundType == KeypadSoundType.Percussion)
        {
            Util.SetTexture(background, "keypad_4.png");
        }
    }
}
