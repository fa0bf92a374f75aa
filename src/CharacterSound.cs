/*
 * Maps menu sound roles to audio clips set per character in the inspector. SoundType values index
 * SoundList directly, so the list must hold at least eight clips in enum order. Each getter is a
 * named shortcut to one slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterSound : MonoBehaviour {

	public enum SoundType {
		FriendList, Situation, Vod, More, Call, SelectContents, Setup, Keypad
	}

	public List<AudioClip> SoundList;
	
	AudioClip GetSound(SoundType SoundIndex){
		return SoundList[(int)SoundIndex];
	}

	public AudioClip GetFriendList() {
		return GetSound(SoundType.FriendList);
	}

	public AudioClip GetSituation() {
		return GetSound(SoundType.Situation);
	}

	public AudioClip GetVod() {
		return GetSound(SoundType.Vod);
	}

	public AudioClip GetMore() {
		return GetSound(SoundType.More);
	}

	public AudioClip GetCall() {
		return GetSound(SoundType.Call);
	}
	
	public AudioClip GetSelectContents() {
		return GetSound(SoundType.SelectContents);
	}

	public AudioClip GetSetup() {
		return GetSound(SoundType.Setup);
	}
	
	public AudioClip GetKeypad() {
		return GetSound(SoundType.Keypad);
	}
}
