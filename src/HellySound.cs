/*
 * CharacterSound subclass with no additions; SoundManager looks it up for every type except ROY.
 */
using UnityEngine;

public class HellySound : CharacterSound {

}
