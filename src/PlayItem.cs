/*
 * Shows one content entry as a tappable tile and drives its download, play and delete flows.
 * SetInfos must run first, because every other method reads the contents and group it stores. It
 * picks the atlas sprite or a cached texture as the tile image and dims the tile while the
 * content's files are missing. A tap plays the content, opens the download popup or cancels a
 * running download. ZipEnd is the single completion path: it updates the file state, may trigger a
 * purchase and deletes the zip a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class PlayItem : MonoBehaviour
{
    public UISprite sprite;
    public UITexture texture;
    public UISlider progressbar;
    public UIToggle checkBox;
    public UISprite downMark;

    private Contents contents;
    private PlayItemGroup itemGroup;

    /// <summary>
    /// Either sprite or texture, chosen in SetInfos; SetIconImage fades this widget, so it must be
    /// assigned before that call.
    /// </summary>
    private UIWidget bgImage;

    /// <summary>
    /// Cached result of the file check, refreshed in SetInfos, on a successful ZipEnd and after
    /// Delete; mode changes and tap handling read only this cache.
    /// </summary>
    protected bool isExistFile = false;
    private DownloadInfo downloadInfo;
    /// <summary>
    /// Set by Download(Package) so the next successful ZipEnd skips Purchase once, since the
    /// package already covers it; Purchase clears it again.
    /// </summary>
    private bool isPackageDownload;

    public void SetInfos(PlayItemGroup itemGroup, Contents contents)
    {
        this.contents = contents;
        this.itemGroup = itemGroup;

        // An atlas sprite named after the content Id takes priority; otherwise the image is loaded
        // asynchronously into the texture widget.
        if (sprite.atlas.GetSprite(contents.Id) != null)
        {
            bgImage = sprite;
            sprite.spriteName = contents.Id;
            Util.SetActive(sprite, true);
        }
        else
        {
            Debug.Log(contents.Id);
            bgImage = texture;

            Util.GetCacheImage(contents.ColorImage, delegate(Texture value)
             {
                 // Frees the texture the widget held before, so repeated loads don't pile up
                 // textures.
                 if (texture.hasDynamicMaterial)
                     NGUITools.Destroy(texture.mainTexture);
                 texture.mainTexture = value;
                 texture.MakePixelPerfect();
                 if (texture.localSize.x == 8)
                 {
                     texture.width = sprite.width;
                     texture.height = sprite.height;
                 }
                 Util.SetImage(texture);
                 Util.SetActive(texture, true);
             });
        }

        // The file check has to run before SetIconImage, which reads it.
        isExistFile = IsExistFile();
        SetIconImage();

        Util.SetActive(downMark, !isExistFile);
        Util.SetActive(checkBox, false);
        Util.SetActive(progressbar, false);
    }
    private bool IsExistFile()
    {
        return CalnovexConfig.IsExistFile(contents);
    }

    private void SetIconImage()
    {
        // Downloaded items show at full opacity, missing ones at half.
        bgImage.alpha = isExistFile ? 1.0f : 0.5f; ;
    }

    public Contents GetContents()
    {
        return this.contents;
    }

    /// <summary>
    /// Tap decision: a missing item that is downloading is cancelled, a missing idle item opens the
    /// popup, and a present item plays.
    /// </summary>
    private void Excute()
    {
        // 파일이 있는지 확인한다.
        if (!isExistFile)
        {
            //파일이 없을경우 파일을 받는다.
            if (DownloadManager.Instance.IsDownloading(downloadInfo))
            {
                CancelDownload();
            }
            else
            {
                OpenDownloadPopup();
            }
        }
        else
        {
            Play();
        }

    }

    private void OpenDownloadPopup()
    {
        itemGroup.OpenDownloadPopup(this);
        //맵콘텐츠 다운로드 팝업
    }

    /// <summary>
    /// downloadInfo is created once and reused, so a restart after a cancel hands the same object
    /// to DownloadManager; the progress bar restarts at 0.
    /// </summary>
    public void StartDownload()
    {
        
        Util.SetActive(progressbar, true);
        progressbar.value = 0.0f;

        Util.SetActive(downMark, false);
        if (downloadInfo == null)
        {
            downloadInfo = contents.GetDownloadInfo(progressbar, null);
        }
        DownloadManager.Instance.AddDownloadInfo(downloadInfo);
    }

    /// <summary>
    /// Routes through ZipEnd(false) so the partial zip is still deleted, while the item stays
    /// marked as missing.
    /// </summary>
    private void CancelDownload()
    {
        DownloadManager.Instance.CancelDownload(downloadInfo);
        Util.SetActive(progressbar, false);
        Util.SetActive(downMark, true);
        ZipEnd(false, contents.Id);
    }

    private void Purchase()
    {
        if (isPackageDownload)
        {
            isPackageDownload = false;
            return;
        }
        itemGroup.Purchase(contents);
    }

    virtual protected void Play()
    {
        itemGroup.Play(this);
    }

    /// <summary>
    /// Ignores packages that don't include this Id; included content is made free and purchased
    /// before the download starts.
    /// </summary>
    public void Download(Package package)
    {
        if (!package.IsIncludeItem(contents.Id))
            return;

        isPackageDownload = true;
        contents.Price = 0;
        contents.Purchased = true;
        StartDownload();
    }

    public void DownloadCancel()
    {
        // Only this item's running package download is cancelled.
        if (isPackageDownload && DownloadManager.Instance.IsDownloading(downloadInfo))
            CancelDownload();
    }

    /// <summary>
    /// Every active item receives this broadcast, so the Id check keeps it to the matching tile;
    /// the zip is deleted on both success and failure.
    /// </summary>
    public void ZipEnd(bool isSuccess, string id)
    {
        if (id != contents.Id)
            return;

        if (isSuccess)
        {
            isExistFile = true;
            SetIconImage();

            Purchase();
        }

        StartCoroutine(DeleteFile());
    }

    /// <summary>
    /// Waits one frame before deleting the zip.
    /// </summary>
    IEnumerator DeleteFile()
    {
        yield return null;
        File.Delete(CalnovexConfig.RootFolder + contents.Id + ".zip");
    }


    /// <summary>
    /// Delete mode doesn't show anything: it removes the checked items right away.
    /// </summary>
    public void SetEditMode(EditMode editMode)
    {
        if (editMode == EditMode.Edit)
        {
            SetEditMode();
        }
        else if (editMode == EditMode.Normal)
        {
            SetNormalMode();
        }
        else if (editMode == EditMode.Delete)
        {
            Delete();
        }
    }

    public void SetEditMode()
    {
        if (!isExistFile)
            return;
        Util.SetActive(checkBox, true);
    }

    public void SetNormalMode()
    {
        if (!isExistFile)
            return;
        checkBox.value = false;
        Util.SetActive(checkBox, false);
    }

    /// <summary>
    /// Unchecked items just leave edit mode; checked ones lose their folder, dim and show the
    /// download mark again.
    /// </summary>
    private void Delete()
    {
        if (!isExistFile)
            return;

        if (!checkBox.value)
        {
            SetNormalMode();
            return;
        }
        else
        {
            Util.DeleteFolder(CalnovexConfig.GetFolder(contents));
            isExistFile = false;
            SetIconImage();

            Util.SetActive(downMark, true);

            Util.SetActive(checkBox, false);
        }
    }

    public void SetDeleteMode()
    {
        itemGroup.SetDeleteMode();
    }

    /// <summary>
    /// Missing items never count as checked, whatever their checkbox holds.
    /// </summary>
    public bool IsDeleteCheck()
    {
        if (!isExistFile)
            return false;
        return checkBox.value;
    }

    void ImageTest()
    {
        Util.GetCacheImage("http://cdn.service.example:8080/calnovex/images/list_12191536109611302746.png", delegate(Texture value)
        {
            if (texture.hasDynamicMaterial)
                NGUITools.Destroy(texture.mainTexture);
            texture.mainTexture = value;
            Util.SetImage(texture);
            texture.MakePixelPerfect();
        });
    }
}
