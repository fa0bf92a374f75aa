public enum EditMode {
	Normal, Edit, Cancel, Delete
}
