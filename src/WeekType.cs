/// <summary>
/// The names are the day codes saved in alarm strings; numbered as System.DayOfWeek.
/// </summary>
public enum WeekType {
	SUN, MON, TUE, WED, THU, FRI, SAT
}
