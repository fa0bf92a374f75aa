/*
 * Holds one keypad sound set, which KeypadManager.PlaySound indexes by (int) KeypadButton.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeySoundList : MonoBehaviour
{
    public List<AudioClip> soundList;

    public List<AudioClip> GetSoundList()
    {
        return soundList;
    }
}
