/// <summary>
/// Marks an item that downloads its content; nothing calls through it.
/// </summary>
public interface IDownloader {
}
