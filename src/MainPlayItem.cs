/*
 * Download state for one contents item in the main list. SetInfos stores the contents and caches
 * whether its files exist. StartDownload queues a DownloadInfo with DownloadManager, and ZipEnd
 * reacts when extraction finishes. A package download marks the item free and purchased before
 * downloading. After any ZipEnd for this item, the zip under RootFolder is deleted half a second
 * later, and a successful one also records the item as existing and adds it to the contents
 * management list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Collections;

public class MainPlayItem : MonoBehaviour, IDownloader {

    public UISprite ropeSprite;
    public UISlider progressbar;
    public UISprite extraButton;

    protected Contents contents;
    private UIWidget bgImage;
    protected bool isExistFile;

    private DownloadInfo downloadInfo;
    private bool isPackageDownload = false;

    
    public void SetInfos(Contents contents) {
        this.contents = contents;
        isExistFile = IsExistFile();
    }

    public virtual bool IsExistFile() {

        // An item with no contents counts as existing.
        if (contents == null) {
            return true;
        }

        return CalnovexConfig.IsExistFile(contents);
    }

    public Contents GetContents() {
        return contents;
    }

    public bool IsDownloading() {
        return DownloadManager.Instance.IsDownloading(downloadInfo);
    }

    public virtual void StartDownload() {
        
        Util.SetActive(progressbar, true);
        progressbar.value = 0;
        
        // The DownloadInfo is built once and reused on later starts; CancelDownload clears it, so
        // the next start builds a new one.
        if (downloadInfo == null) {
            downloadInfo = contents.GetDownloadInfo(progressbar, null);
        }
        
        Debug.Log(downloadInfo.ToString());
        DownloadManager.Instance.AddDownloadInfo(downloadInfo);
    }

    private void CancelDownload() {

        // There is nothing to cancel when no download was started or the files are already
        // present.
        if (downloadInfo == null || IsExistFile()) {
            return;
        }

        Debug.Log("CancelDownload" + contents.Id);
        DownloadManager.Instance.CancelDownload(downloadInfo);

        Util.SetActive(progressbar, false);
        // Runs the failure path of ZipEnd, so the zip file is scheduled for deletion as well.
        ZipEnd(false, contents.Id);
        downloadInfo = null;
    }

    public virtual void Download(Package package) {

        // Items not included in the package ignore the call.
        if (!package.IsIncludeItem(contents.Id)) {
            return;
        }

        isPackageDownload = true;
        contents.Price = 0;
        contents.Purchased = true;
        StartDownload();

    }


    public void DownloadCancel() {
        Debug.Log("MainPlayItem - DownloadCancel()");
        CancelDownload();
    }

    public virtual void ZipEnd(bool isSuccess, string id) {



        // ZipEnd can reach many items, and only the one whose id matches reacts.
        if (id != contents.Id) {
            return;
        }

        if (isSuccess) {
            isExistFile = true;
            AddContentsManagementData();
        }

        StartCoroutine(DeleteFile());
    }

    private void AddContentsManagementData() {
        // The as cast gives null when the contents is not a CTPororoPhone.
        ContentsManagement.AddContentsList(GetContents() as CTPororoPhone);
    }

    private IEnumerator DeleteFile() {
        yield return new WaitForSeconds(0.5f);
        File.Delete(CalnovexConfig.RootFolder + contents.Id + ".zip");
    }

    public bool Exist() {
        return isExistFile;
    }
}
