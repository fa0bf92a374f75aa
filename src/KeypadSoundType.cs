/// <summary>
/// In the order of their keypad_1..4.png images.
/// </summary>
public enum KeypadSoundType {
	Phone, Xylophone, Piano, Percussion
}
