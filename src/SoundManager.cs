/*
 * Plays menu, ring and character clips through the GameObject's AudioSource. Start finds the child
 * whose name equals AppData's LocaleInfo and takes its RoySound or HellySound component, depending
 * on characterSoundType, as the source for menu sounds. GetDefaultKeypadSound reads a KeySoundList
 * from the same child. The locale child is cached after the first lookup that finds it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

	public enum CharacterSoundType {
		HELLY, ROY
	}


	public List<AudioClip> ringList;
	
	public CharacterSoundType characterSoundType;

	private CharacterSound characterSound;

	private Transform	curLocaleTransform;

	void Start () {
		characterSound = GetMenuSound ();
	}

	public void PlaySound(AudioClip audioClip) {
		PlaySound (audioClip, false);
	}

	public void PlaySound(MenuType menuType) {
		PlaySound (GetCharacterSound (menuType), false);
	}

	/// <summary>
	/// Contacts, More and Keypad have their own clips; any other menu type falls back to the friend
	/// list clip.
	/// </summary>
	AudioClip GetCharacterSound(MenuType menuType) {
		if (menuType == MenuType.Contacts) {
			return characterSound.GetFriendList();
		} else if (menuType == MenuType.More) {
			return characterSound.GetMore();
		} else if (menuType == MenuType.Keypad) {
			return characterSound.GetKeypad();
		}

		return characterSound.GetFriendList();
	}

	public void PlaySound(RingType ringType) {
		// RingType values index ringList directly, so the list must follow the enum order.
		PlaySound (ringList[(int)ringType], ringType == RingType.HangUp? false : true);
	}

	void PlaySound(AudioClip audioClip, bool loopFlag) {
		// A panLevel of 0 plays the clip as 2D, without distance attenuation.
		audio.panLevel = 0;

		audio.clip = audioClip;
		audio.Play ();
	}

	public float GetLength() {
		return audio.clip.length;
	}

	public void StopSound() {
		audio.Stop ();
	}

	public KeySoundList GetDefaultKeypadSound() {
		
		if(curLocaleTransform == null) {
			curLocaleTransform = GetCurLocaleTransform();
		}
		
		if(curLocaleTransform == null) {
			return null;
		}
		return curLocaleTransform.GetComponent<KeySoundList>();
	}

	CharacterSound GetMenuSound() {
		if(curLocaleTransform == null) {
			curLocaleTransform = GetCurLocaleTransform();
		}
		
		if(curLocaleTransform == null) {
			return null;
		}
		if(characterSoundType == CharacterSoundType.ROY) {
			return curLocaleTransform.GetComponent<RoySound>();
		}
		return curLocaleTransform.GetComponent<HellySound>();
	}

	Transform GetCurLocaleTransform() {
		for(int i = 0; i < this.transform.childCount; i++) {
			Transform child = this.transform.GetChild(i);
			
			if(child.name == AppData.Instance.LocaleInfo) {
				
				return child;
			}
		}
		
		return null;
	}

}
