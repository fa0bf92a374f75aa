/*
 * Groups up to three PlayItems under one content key and sits between them and
 * PlayItemGroupManager. Item requests such as the popup, purchase, play and delete mode pass
 * straight up to the manager. Manager broadcasts such as package download, cancel, zip completion
 * and edit mode fan out to the active items only. SetInfos must run before any forwarding, because
 * it stores the manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayItemGroup : MonoBehaviour
{
    public List<PlayItem> itemList;
    private PlayItemGroupManager manager;

    private string playContentsKey;

    public void SetInfos(PlayItemGroupManager manager, string playContentsKey, List<Contents> contList)
    {
        this.manager = manager;
        this.playContentsKey = playContentsKey;

        // Always reads three slots, so itemList needs at least three entries; with two contents,
        // slots 0 and 1 are filled and slot 2 is hidden.
        for (int i = 0; i < 3; i++)
        {
            PlayItem item = itemList[i];

            if (i + 1 <= contList.Count)
                item.SetInfos(this, contList[i]);
            else
                Util.SetActive(item, false);
        }
    }

    public void OpenDownloadPopup(PlayItem playItem)
    {
        manager.OpenDownloadPopup(playItem);
    }

    /// <summary>
    /// Shows the group only when the given key equals its own.
    /// </summary>
    public void SetActive(string key)
    {
        Util.SetActive(this, this.playContentsKey == key);
    }

    public void Purchase(Contents contents)
    {
        manager.Purchase(contents);
    }

    public void Play(PlayItem playItem)
    {
        manager.Play(playItem);
    }

    /// <summary>
    /// Hidden slots are skipped because they never received SetInfos and hold no contents.
    /// </summary>
    public void Download(Package package)
    {
        foreach (PlayItem item in this.itemList)
        {
            if (!item.gameObject.activeSelf)
                continue;

            item.Download(package);
        }
    }

    public void DownloadCancel()
    {
        foreach (PlayItem item in this.itemList)
        {
            if (!item.gameObject.activeSelf)
                continue;

            item.DownloadCancel();
        }
    }

    public void ZipEnd(bool isSuccess, string id)
    {
        foreach (PlayItem item in this.itemList)
        {
            if (!item.gameObject.activeSelf)
                continue;

            item.ZipEnd(isSuccess, id);
        }
    }

    public void SetEditMode(EditMode editMode)
    {
        foreach (PlayItem item in this.itemList)
        {
            if (!item.gameObject.activeSelf)
                continue;

            item.SetEditMode(editMode);
        }
    }

    public void SetDeleteMode()
    {
        this.manager.SetDeleteMode();
    }

    /// <summary>
    /// True as soon as any item reports a checked, downloaded entry.
    /// </summary>
    public bool IsDeleteCheck()
    {
        foreach (PlayItem item in this.itemList)
        {
            if (item.IsDeleteCheck())
                return true;
        }
        return false;
    }

}
