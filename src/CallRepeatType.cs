/// <summary>
/// Its name goes to the native CallRepeatSetup, which takes alarm ids such as ReceiveSetup's
/// "alarm7"; the buttons' values come from the scene.
/// </summary>
public enum CallRepeatType {
	alarm1, alarm2, alarm3, alarm4, alarm5, alarm6, alarm7
}
