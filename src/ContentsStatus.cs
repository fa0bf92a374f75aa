public enum ContentsStatus {
	None, Purchase, Download, DownloadCancel, Play, AllDownload
}
