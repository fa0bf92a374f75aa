public enum UpdateType {
	None, CheckStart, ForceUpdate, OrUpdate, Recommnend
}
