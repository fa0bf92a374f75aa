/// <summary>
/// The int value indexes SoundManager.ringList.
/// </summary>
public enum RingType {
	Send, HangUp
}
