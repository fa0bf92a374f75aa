/*
 * CharacterSound subclass with no additions; SoundManager here never selects it.
 */
using UnityEngine;

public class WomanSound : CharacterSound {

}
