/*
 * Describes one queued download and where it lands. The archive is saved as <root folder><id>.zip,
 * and the extraction folder is built from the file type, parent folder, sub type and id.
 * DownloadManager and Downloader read its paths and set its status, and the caller attaches the
 * progress slider and status label. On success it hands itself to ExternalInterface to unzip, then
 * hides its UI, deletes the file and marks itself Complete; on failure it only hides its UI and
 * deletes.
 */
using UnityEngine;
using System.IO;

public class DownloadInfo
{
	private string id;
	private string subType;
	private string parentFolder;
	private string webPath;
	private string localPath;
	private string downPath;
	private string localIcloudFile;
	private long size;
	private UISlider progress;
	private UILabel statusInfo;
	private DownloadStatus status;
	private FileType fileType;
	
	public DownloadInfo(string id, string parentFolder, string webPath, long size, FileType fileType)
	{
		this.id 			= id;
		this.subType		= null;
		this.parentFolder 	= parentFolder;
		this.webPath		= MakeDownloadPath(webPath);
		this.downPath		= CalnovexConfig.RootFolder+id+".zip";
		this.size			= size;
		this.status			= DownloadStatus.Wait;
		this.fileType		= fileType;		
		SetLocalPath();
	}
	
	public DownloadInfo(string id, string parentFolder, string webPath, long size, FileType fileType, string subType)
	{
		this.id 			= id;
		this.parentFolder 	= parentFolder;
		this.subType		= subType;
		this.webPath		= MakeDownloadPath(webPath);
		this.downPath		= CalnovexConfig.RootFolder+id+".zip";
		this.size			= size;
		this.status			= DownloadStatus.Wait;
		this.fileType		= fileType;		
		SetLocalPath();
	}
	
	private string MakeDownloadPath(string webPath)
	{	
		return webPath;
	}
	
	/// <summary>
	/// Example: Provider type, parentFolder "menu", subType "a", id "7" gives &lt;provider
	/// folder&gt;menu/a/7/. A Cache type with an empty parentFolder stays the bare cache folder,
	/// since Init and Cache skip the id part.
	/// </summary>
	private void SetLocalPath()
	{
		if(fileType == FileType.Provider)
		{
			this.localPath = CalnovexConfig.PororoPhoneFolder;
		}
		else if(fileType == FileType.Cache)				
		{
			this.localPath = CalnovexConfig.CacheFolder;
		}
		else
		{
			this.localPath = CalnovexConfig.RootFolder;
		}
		
		// A null parentFolder passes this test and, because null + "/" is "/", appends a bare
		// slash.
		if(parentFolder != string.Empty)
		{
			localPath += parentFolder + "/";
		}
		
		if(fileType != FileType.Init && fileType != FileType.Cache)
		{
			if(subType != null)
			{
				localPath += subType + "/" + id + "/";
			}
			else
			{
				localPath += id + "/";
			}
		}
	}	
	
	public string ID 		
	{ 
		get{ return id; }
	}
	
	public string SubType
	{ 
		get{ return subType; }
	}
	
	public string WebPath 	
	{
		get{ return webPath; }
	}
	
	public string LocalPath { 
		get{ return localPath; }
	}
	
	public string DownPath {
		get { return downPath; }
	}
	
	public long Size
	{
		get { return size; }
	}
	
	public UISlider Progress { 
		get{ return progress; }
		set { progress = value; }
	}
	
	/// <summary>
	/// When true, HideUIInfo leaves the progress slider visible after success or failure; the
	/// status label is hidden either way.
	/// </summary>
	public bool ImortalProgress { get;set; }
	
	public UILabel StatusInfo {
		get{ return statusInfo; }
		set { statusInfo = value; }
	}
	
	public FileType FileType { 
		get { return fileType; }
	}
	
	public DownloadStatus DownloadStatus {
		get { return status; }
		set { status = value; }
	}
	
	/// <summary>
	/// The unzip request goes out first, then the UI is hidden and the file deleted; the status
	/// becomes Complete last.
	/// </summary>
	public void Success()
	{
		Unzip();
		HideUIInfo();
		DeleteFile();
		this.status = DownloadStatus.Complete;
	}
	
	public void Fail()
	{
		HideUIInfo();
		DeleteFile();
	}
	
	private void HideUIInfo()
	{
		if(!ImortalProgress)
		{
			Util.SetActive(progress, false);
		}
		Util.SetActive(statusInfo, false);
	}
	
	/// <summary>
	/// Joins download path, local path and id with '%'. For id "7" under parent "menu" this gives
	/// "&lt;root&gt;7.zip%&lt;root&gt;menu/7/%7".
	/// </summary>
	public string GetUnzipInfo()
	{
		return downPath +"%"+ localPath +"%"+ id;
	}
	
	private void DeleteFile()
	{
		FileInfo fi = new FileInfo(LocalPath);
		if(fi.Exists)
        {
            fi.Delete();
        }
	}
	
	private void DeleteNoIcloudDir()
	{
		FileInfo fi = new FileInfo(localIcloudFile);
		if(fi.Exists)
        {
			fi.Delete();
        }
		
		string subPath = localIcloudFile.Substring(0, localIcloudFile.LastIndexOf('/') + 1);
		
		DirectoryInfo folderInfo = new DirectoryInfo (subPath);
		if (folderInfo.Exists) {
			folderInfo.Delete ();
		}
	}

	private void Unzip()
	{
		ExternalInterface.Instance.Unzip(this);
	}
	
	private bool NoIcoud()
	{
		DirectoryInfo directoryInfo = new DirectoryInfo(localPath);
		
		foreach(FileInfo file in directoryInfo.GetFiles())
		{
			localIcloudFile = file.FullName;
			Debug.Log(localIcloudFile);
			
			return ExternalInterface.Instance.NoUseIcloud(file.FullName.Replace(Application.persistentDataPath, string.Empty));
		}
		
		return true;
	}
	
	public override string ToString ()
	{
		return string.Format ("[DownloadInfo: ID={0}, WebPath={1}, LocalPath={2}, DownPath={3}, Size={4}, Progress={5}, StatusInfo={6}, FileType={7}, DownloadStatus={8}]", ID, WebPath, LocalPath, DownPath, Size, Progress, StatusInfo, FileType, DownloadStatus);
	}
}
