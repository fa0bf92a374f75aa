/// <summary>
/// Its name goes to the native CallRepeatSetup; the values come from the scene.
/// </summary>
public enum CallRepeatType {
}
