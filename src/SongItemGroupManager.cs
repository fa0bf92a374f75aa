/*
 * Item grid manager whose grid settles at y -100 instead of the base class's -250 after
 * repositioning.
 */
using UnityEngine;

public class SongItemGroupManager : PlayItemGroupManager {

    protected override void RepostionNext() {
        grid.transform.localPosition = new Vector3(14, -100, 0);
    }
}
