public enum SongBGPattern {
	None
}
