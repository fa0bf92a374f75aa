/// <summary>
/// Content formats as the FileType values they are stored with.
/// </summary>
public static class FormatType {
	public const FileType PORORO_MOVIE = FileType.PororoPhone;
}
