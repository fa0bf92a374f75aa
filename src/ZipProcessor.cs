using System;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// Unpacks a downloaded package and reports to NativeManager.ZipEnd as the native side does:
/// "T%folder%id" on success, "F%folder%id" on failure.
/// </summary>
public class ZipProcessor {
	/// <summary>
	/// unzipInfo is DownloadInfo.GetUnzipInfo(): "zipPath%targetFolder%id".
	/// </summary>
	public void Unzip(string unzipInfo) {
		string[] infos = unzipInfo.Split('%');
		string result = "T";
		try {
			FastZip fastZip = new FastZip();
			fastZip.CreateEmptyDirectories = true;
			fastZip.ExtractZip(infos[0], infos[1], null);
		} catch (Exception e) {
			Util.Log("Unzip fail : " + e.Message);
			result = "F";
		}
		NativeManager.Instance.ZipEnd(result + "%" + infos[1] + "%" + infos[2]);
	}
}
