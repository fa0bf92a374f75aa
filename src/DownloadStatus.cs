public enum DownloadStatus {
	None, Wait, Downloading, Complete, Success, Fail, Cancel
}
