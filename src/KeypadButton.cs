/// <summary>
/// The int value indexes the per-key clip list.
/// </summary>
public enum KeypadButton {
	Key0, Key1, Key2, Key3, Key4, Key5, Key6, Key7, Key8, Key9, KeyStar, KeySharp
}
