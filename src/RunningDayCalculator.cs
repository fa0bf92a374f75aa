/// <summary>
/// Holds per-character day counters that start at -1; its only method returns without changing any
/// state.
/// </summary>
public class RunningDayCalculator {

	int hellyDay = -1;
	int amberDay = -1;
	int royDay = -1;

	public RunningDayCalculator () {
	}

	void SetInfos(bool hellyCheck, bool amberCheck, bool royCheck) {
		if(amberCheck && amberDay > 0) {
			return;
		}
		if(royCheck && royDay > 0) {
			return;
		}
		if(hellyCheck) {
			
		}
		
	}
}
