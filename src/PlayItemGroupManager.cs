/*
 * Builds and switches the item grid for a play submenu. Contents lists are keyed by category, and
 * each key's items are laid out in rows of three PlayItemGroups under the grid. A key's rows are
 * built only the first time it is shown; later visits just switch group activity and reposition
 * the grid. Download, cancel, zip and edit-mode calls go to every group built so far, while
 * purchase, play, download-popup and delete-mode requests go up to the owning PlaySubMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayItemGroupManager : MonoBehaviour {

    public UIDraggablePanel dragPanel;
    public UIGrid grid;
    public GameObject itemGroup;
    private PlaySubMenu playSubManager;
    private Dictionary<string, List<Contents>> contDic;
    /// <summary>
    /// Holds the groups of every key built so far, not only the current one.
    /// </summary>
    protected List<PlayItemGroup> itemGroupList = new List<PlayItemGroup>();

    /// <summary>
    /// Keys whose groups have already been built.
    /// </summary>
    private List<string> keyList = new List<string>();
    private string currentKey;

    public void SetItemList(PlaySubMenu playSubManager, Dictionary<string, List<Contents>> contDic) {
        this.playSubManager = playSubManager;
        this.contDic = contDic;
    }

    public void SetItems(string key) {
        // Recorded before the delayed build, so rows created later follow the most recently chosen
        // key.
        currentKey = key;
        StartCoroutine(DelayedSetItem(key));
    }

    private IEnumerator DelayedSetItem(string key) {

        // SetItems may be called before SetItemList, so the build waits a frame at a time until
        // the dictionary arrives.
        while (contDic == null) {
            yield return null;
        }

        // For a key already built, the groups are switched and the grid is repositioned over two
        // frames, and the coroutine stops.
        if (keyList.Contains(key)) {
            SetItemGroupActive(key);
            yield return null;
            RepositionPre();
            yield return null;
            RepostionNext();

            yield break;

        } else {
            // The key is marked as built before its rows exist, so a second call with the same key
            // during the build does not build them again.
            keyList.Add(key);
            SetItemGroupActive(string.Empty);
           
        }
        
        // The key must exist in contDic, or the indexer throws KeyNotFoundException.
        List<Contents> contList = contDic[key];

        // One group per three items, rounded up: 7 items give 3 groups, and 0 items give none.
        int count = (int)Mathf.Ceil(contList.Count / 3.0f);

        for (int i = 0; i < count; i++) {

            GameObject go = NGUITools.AddChild(grid.gameObject, itemGroup);
            PlayItemGroup playItemGroup = go.GetComponent<PlayItemGroup>();
            playItemGroup.SetInfos(this, key, GetContentsList(contList, i * 3, 3));
            itemGroupList.Add(playItemGroup);
            // Groups of a key no longer chosen are added hidden.
            playItemGroup.SetActive(currentKey);

            // Groups are added a tenth of a second apart.
            yield return new WaitForSeconds(0.1f);


        }

        // Repositions the grid in place, then one frame later moves it to its final offset, which
        // subclasses can override.
        RepositionPre();
        yield return null;
        RepostionNext();


    }

    

    private void RepositionPre() {
        grid.transform.localPosition = new Vector3(14, 36, 0);
        grid.Reposition();
        dragPanel.ResetPosition();
    }

    protected virtual void RepostionNext() {
        grid.transform.localPosition = new Vector3(14, -250, 0);
    }

    /// <summary>
    /// Returns the slice for the group that starts at idx. With 7 items, idx 0 and idx 3 get three
    /// items each and idx 6 gets only item 6. With fewer than 3 items only idx 0 occurs, and it
    /// gets them all.
    /// </summary>
    private List<Contents> GetContentsList(List<Contents> contList, int idx, int count) {

        if (idx + count - 1 < contList.Count) {

            return contList.GetRange(idx, 3);
        }

        if (contList.Count < 3) {
            return contList.GetRange(idx, contList.Count);
        }

        return contList.GetRange(idx, contList.Count - idx);        
    }

    private void SetItemGroupActive(string key) {
        foreach (PlayItemGroup pig in itemGroupList) {
            pig.SetActive(key);
        }
    }

    public void OpenDownloadPopup(PlayItem playItem) {
        // The download popup opens only when the item has no package or its package is purchased;
        // otherwise nothing happens.
        InstanceDB manager = InstanceDB.Instance;
        Package package = manager.GetPackage(playItem.GetContents().Id);

        if (package == null || package.Purchased) {
            playSubManager.OpenDownloadPopup(playItem);
        }
    }

    public void Download(Package package) {

        foreach (PlayItemGroup itemGroup in itemGroupList) {
            itemGroup.Download(package);
        }
    }

    public void DownloadCancel() {

        foreach (PlayItemGroup itemGroup in itemGroupList) {
            itemGroup.DownloadCancel();
        }
    }

    public void Purchase(Contents contents) {
        playSubManager.Purchase(contents);
    }

	public void Play(PlayItem playItem) {
        playSubManager.Play(playItem);
	}

    public void ZipEnd(bool isSuccess, string id) {
        foreach (PlayItemGroup itemGroup in itemGroupList) {
            itemGroup.ZipEnd(isSuccess, id);
        }
    }

    public void SetEditMode(EditMode editMode) {

        foreach (PlayItemGroup itemGroup in itemGroupList) {
            itemGroup.SetEditMode(editMode);
        }
    }

    public void SetDeleteMode() {
        playSubManager.SetDeleteMode();
    }

    /// <summary>
    /// Returns true as soon as any group reports a delete check.
    /// </summary>
    public bool IsDeleteCheck() {

        foreach (PlayItemGroup itemGroup in itemGroupList) {
            if (itemGroup.IsDeleteCheck()) {
                return true;
            }
        }

        return false;
    }



}
