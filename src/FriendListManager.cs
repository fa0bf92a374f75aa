/*
 * Adds each GameObject in playItemList as a child of the table, one per pass of a coroutine. Start
 * appends listView and starts it; around each add, RepositionPre runs, one frame passes, then
 * RepostionNext pins the table at a fixed offset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendListManager : MonoBehaviour {
    public UIDraggablePanel dragPanel;

    public UITable table;

    private GameObject playItem;

    public GameObject listView;

    public List<GameObject> playItemList;

    private void Start() {
        // listView goes after any items already in the list, so it is added last; if it is already
        // listed, it is added twice.
        playItemList.Add(this.listView);
        this.SetItems();
    }

    public void SetItems() {
        StartCoroutine(DelayedSetItem());
    }

    IEnumerator DelayedSetItem() {
        foreach (GameObject playItem in playItemList) {
            RepositionPre(playItem);
            yield return null;
            RepostionNext();
            NGUITools.AddChild(table.gameObject, playItem);
            // Each item therefore takes two frames plus 0.1 seconds.
            yield return new WaitForSeconds(0.10f);
            RepositionPre(playItem);
            yield return null;
            RepostionNext();
        }
    }

    private void RepositionPre(GameObject playItem) {
        Debug.Log("repositionPre");
        playItem.transform.localPosition = new Vector3(0f, 326f, 0f);
        table.Reposition();
        dragPanel.ResetPosition();
    }

    private void RepostionNext() {
        Debug.Log("repositionNext");
        table.transform.localPosition = new Vector3(0f, 653f, 0f);
    }

    private void PlayItemAdd() {

    }

    private void PlayItemEventOnOff(GameObject playItem) {

    }
}
