/*
 * Runs a first-in, first-out queue of DownloadInfo items with at most one active Downloader.
 * AddDownloadInfo appends an item, and Download starts the head only while downloaderDic is empty,
 * so while a transfer runs it is downInfos[0]. Success or failure removes the item from both
 * collections. Success then starts the next item, while a real failure cancels the rest. In the
 * editor a coroutine polls the statuses that WebClient callbacks set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DownloadManager : MonoBehaviour
{
	public PopupManager popupManager;
	
	private static DownloadManager inst;
	
	private List<DownloadInfo> downInfos = new List<DownloadInfo>();
	private Dictionary<string, Downloader> downloaderDic = new Dictionary<string, Downloader>();
	
	public static DownloadManager Instance
	{
		get
		{
			// Lazily finds or creates a GameObject named "DownloadManager" and makes sure it
			// carries this component, so repeated calls return the same instance.
			if(inst == null)
			{
				GameObject obj = GameObject.Find("DownloadManager");
				
				if(obj == null)
				{
					Debug.Log(1);
					obj = new GameObject("DownloadManager");
					inst = obj.AddComponent<DownloadManager>();
				}
				else
				{
					inst = obj.GetComponent<DownloadManager>();
					if(inst == null)
					{
						inst = obj.AddComponent<DownloadManager>();
					}
				}
			}
			
			return inst;
		}
	}
	
	public void AddDownloadInfo(DownloadInfo downInfo)
	{
		downInfos.Add(downInfo);
		Download();
	}
	
	private void Download()
	{
		if(downloaderDic.Count > 0)
		{
			return;
		}
		if(downInfos.Count == 0)
		{
			return;
		}
		if(!IsEnoughSDCard())
		{
			return;
		}
		
		DownloadInfo downInfo = downInfos[0];
		Downloader downloader = gameObject.AddComponent<Downloader>();
		downloaderDic.Add(downInfo.ID, downloader);
		downloader.Download(this, downInfo);
	}
	
	private bool IsEnoughSDCard()
	{
		return true;
	}
	
	void Start()
	{
		if(Application.isEditor)
		{
			StartCoroutine(CheckDownload());
		}
	}
	
	private System.Collections.IEnumerator CheckDownload()
	{
		while(true)
		{
			yield return null;
			
			if(downInfos.Count <= 0)
				continue;
			
			
			// Handling one item and then breaking is needed because DownloadSuccess and
			// DownloadFail remove the item from downInfos, which would invalidate this foreach.
			foreach(DownloadInfo di in downInfos)
			{
				if(di.DownloadStatus == DownloadStatus.Success)
				{
					DownloadSuccess(di);
					break;
				}
				
				if(di.DownloadStatus == DownloadStatus.Fail)
				{
					DownloadFail(di);
					break;
				}
			}
		}
	}
	
	private void DownloadSuccess(DownloadInfo downInfo)
	{		
		// Resetting to None first keeps the polling loop from handling the same success twice.
		downInfo.DownloadStatus = DownloadStatus.None;
		if(downInfo.StatusInfo != null)
		{
			downInfo.StatusInfo.text = "Install...";
		}
		RemoveDownloaderDic(downInfo, false);
		
		downInfo.Success();
		
		Download();
	}
	
	private void DownloadFail(DownloadInfo downInfo)
	{
		Debug.Log(downInfo.ToString());
		if ((popupManager != null) && (downInfo.DownloadStatus == DownloadStatus.Fail))
		{
			popupManager.OpenNetworkWarningPopup();
		}
		
		// A real failure drops this item and cancels every other queued one; a Cancel status only
		// drops this item, with no warning popup.
		if(downInfo.DownloadStatus != DownloadStatus.Cancel)
		{
			downInfo.DownloadStatus = DownloadStatus.None;
			downInfo.Fail();
			RemoveDownloaderDic(downInfo, false);
			
			CancelAllDownload();
		}
		else
		{
			downInfo.DownloadStatus = DownloadStatus.None;
			downInfo.Fail();
			RemoveDownloaderDic(downInfo, false);
		}
		
	}
	
	public void NetworkDownloadFail(DownloadInfo downInfo)
	{
		DownloadFail(downInfo);
	}
	
	private void CancelAllDownload()
	{		
		// Iterates over a copy because CancelDownload removes each item from downInfos.
		foreach(DownloadInfo di in downInfos.ToArray())
		{
			CancelDownload(di);
		}
	}
	
	private void RemoveDownloaderDic(DownloadInfo downInfo, bool isCancel)
	{
		Debug.Log("RemoveDownloaderDic : 1");
		downInfos.Remove(downInfo);
		
		// Queued items that have not started have no downloader, so only the list removal applies
		// to them.
		if(!downloaderDic.ContainsKey(downInfo.ID))
		{
			return;
		}
		
		Debug.Log("RemoveDownloaderDic : 2");
		Downloader downloader = downloaderDic[downInfo.ID];
		downloaderDic.Remove(downInfo.ID);
		Debug.Log("RemoveDownloaderDic : 3");
		if(isCancel)
		{
			downloader.CancelDownload();
		}
		Debug.Log("RemoveDownloaderDic : 4");
	}
	
	public void CancelDownload(DownloadInfo downInfo)
	{		
		Debug.Log("DownloadManager CancelDownload");
		RemoveDownloaderDic(downInfo, true);
		Download();
	}
	
	public bool IsDownloading(DownloadInfo downInfo)
	{
		if(downInfo == null)
		{
			return false;
		}
		
		return downInfos.Contains(downInfo);
	}
	
	public bool IsDownloading()
	{
		foreach(KeyValuePair<string, Downloader> dInfo in downloaderDic)
		{
			if(dInfo.Value.IsDownloading())
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// This and the two native result handlers act on the head of the queue; the queue must be
	/// non-empty, or downInfos[0] throws.
	/// </summary>
	public void DownloadProgress(int i)
	{
		DownloadInfo downInfo = downInfos[0];
		Downloader downloader = downloaderDic[downInfo.ID];
		downloader.DownloadProgress(i);
	}
	
	public void NativeDownloadSuccess(string fileName)
	{
		DownloadInfo downInfo = downInfos[0];
		DownloadSuccess(downInfo);
	}
	
	public void NativeDownloadFail()
	{
		DownloadInfo downInfo = downInfos[0];
		downInfo.DownloadStatus = DownloadStatus.Fail;
		DownloadFail(downInfo);
	}
}
