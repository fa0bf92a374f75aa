/*
 * Performs one transfer for DownloadManager. In the editor it uses a WebClient writing to
 * DownPath; elsewhere it sends a '%'-separated request to the native side through
 * ExternalInterface. Progress reaches the slider and label from Update in the editor, or from
 * DownloadProgress on device. A finished editor transfer counts only if the file exists with the
 * expected size, and failures go back to the manager. CancelDownload stops the transfer and
 * removes this component a second later.
 */
using UnityEngine;
using System.Net;
using System.ComponentModel;
using System.IO;

public class Downloader : MonoBehaviour
{
	private WebClient wc;
	private DownloadInfo downInfo;
	private DownloadManager manager;
	
	/// <summary>
	/// Holds the last WebClient progress percentage, which Update copies to the UI. A value of 0
	/// means nothing to show, and the completion handler sets it back to 0.
	/// </summary>
	private int status = 0;
	
	void Awake()
	{
	}
	
	public void Download(DownloadManager manager, DownloadInfo downInfo)
	{
		this.manager = manager;
		this.downInfo = downInfo;
		
		if(Application.isEditor)
		{
			this.wc = new WebClient();
			
			this.wc.DownloadProgressChanged 
				+= new DownloadProgressChangedEventHandler(
					(object sender, DownloadProgressChangedEventArgs e) => { 
					status = e.ProgressPercentage;		
					}
				);
			
			this.wc.DownloadFileCompleted 
				+= new AsyncCompletedEventHandler(
					(object sender, AsyncCompletedEventArgs e) => {
						status = 0;
						// A cancelled or failed transfer fails; a completed one is not assumed
						// good: DownloadSuccess still checks the file.
						if(!e.Cancelled && e.Error == null)
						{
							DownloadSuccess();
						}
						else
						{
							DownloadFail();
						}
					}
				);
			Download ();
		}
		else
		{
			Download();
		}
		
	}
	
	void Update()
	{
		if(Application.isEditor)
		{
			if(status == 0)
				return;
		
			if(downInfo.Progress != null)
			{
				downInfo.Progress.value = ((float)status/100);
			}
			
			if(downInfo.StatusInfo != null)
			{
				downInfo.StatusInfo.text = status + " %";
			}
		}
	}
	
	public void DownloadProgress(int percent)
	{
		if(percent == 0)return;
		if(downInfo.Progress != null)
		{
			downInfo.Progress.value = ((float)percent/100);
		}
		if(downInfo.StatusInfo != null)
		{
			downInfo.StatusInfo.text = percent + " %";
		}
	}
	
	public bool IsDownloading()
	{
		if(Application.isEditor)
		{
			return wc.IsBusy;
		}
		else
		{
			return ExternalInterface.Instance.IsDownLoading();
		}
	}
	
	private void Download()
	{
		downInfo.DownloadStatus = DownloadStatus.Downloading;
		string path = downInfo.DownPath;
		Debug.Log("Dpath. length "+path.Length +" : "+ path.LastIndexOf("/"));
		// Splits DownPath at its last '/': "<dir>/7.zip" gives filename "7.zip" and downloadPath
		// "<dir>". A path with no '/' makes the second Substring throw.
		var filename = path.Substring(path.LastIndexOf("/")+1, path.Length - path.LastIndexOf("/") - 1);
	    var downloadPath = path.Substring(0, path.LastIndexOf("/"));
		
	    Debug.Log("Dpath. substring filename : " + filename + " ,downloadPath : " + downloadPath);    
		
		// The string starts with '%', for example "%7%<web path>%1024%7.zip%<dir>" for id 7 and
		// size 1024.
		string info = "%"+downInfo.ID+"%"+downInfo.WebPath+"%"+downInfo.Size+ "%" +filename+ "%" +downloadPath ;
		
		if(Application.isEditor)
		{
			wc.DownloadFileAsync(new System.Uri(downInfo.WebPath), downInfo.DownPath);
		}
		else
		{
			ExternalInterface.Instance.DownloadStart(info);
		}
	}
	
	private void DownloadSuccess()
	{
		FileInfo fi = new FileInfo(downInfo.DownPath);
		
		// A Size of 0 or less skips the length check. With Size 1024, a 1000-byte file fails.
		if(!fi.Exists || (downInfo.Size>0 && fi.Length != downInfo.Size))
		{
			DownloadFail();
			return;
		}
		
		downInfo.DownloadStatus = DownloadStatus.Success;
	}
	
	private void DownloadFail()
	{
		// A Cancel status is kept so the manager treats this as a cancellation, not a network
		// failure.
		if(downInfo.DownloadStatus != DownloadStatus.Cancel)
		{
			downInfo.DownloadStatus = DownloadStatus.Fail;
		}
		manager.NetworkDownloadFail(downInfo);
	}
		
	public void CancelDownload()
	{		
		downInfo.DownloadStatus = DownloadStatus.Cancel;
		if(Application.isEditor)
		{
			wc.CancelAsync();
			wc.Dispose();
			
		} 
		else 
		{
			Debug.Log("CancelDownload");
			ExternalInterface.Instance.DownloadCancel();
		}
		
		StartCoroutine(DestroySelf());
	}
	
	private System.Collections.IEnumerator DestroySelf()
	{
		yield return new WaitForSeconds(1);
		
		Destroy(this);
		
		Resources.UnloadUnusedAssets();
	}
	
	
}
