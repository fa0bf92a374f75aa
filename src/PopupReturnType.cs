public enum PopupReturnType {
	None, Ok, Cancel
}
