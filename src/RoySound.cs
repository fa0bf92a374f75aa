/*
 * CharacterSound subclass with no additions; SoundManager looks it up when the type is ROY.
 */
using UnityEngine;

public class RoySound : CharacterSound {

}
