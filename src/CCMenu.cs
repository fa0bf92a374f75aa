using UnityEngine;

/// <summary>
/// Toggles the call list between play and select modes. SetManager must run before any mode change.
/// </summary>
public class CCMenu : MonoBehaviour
{
    public GameObject playMode;
    public GameObject selectMode;

    public UISprite selectSprite;

    CallContentsManager manager;

    public void SetManager(CallContentsManager manager)
    {
        this.manager = manager;
    }

    void ChangeSelectMode()
    {
        ChangeMode(true);
    }

    public void ChangePlayMode()
    {
        ChangeMode(false);
    }

    /// <summary>
    /// true shows the select-mode objects and false the play-mode ones. Switching is refused with a
    /// message while a download runs, so items are never re-moded mid-download.
    /// </summary>
    void ChangeMode(bool isSelectMode)
    {
        if (DownloadManager.Instance.IsDownloading())
        {
            ExternalInterface.Instance.ShowMessage(InfoMessage.Instance.DOWNLOAD_WARNING);
            return;
        }
        else
        {
            playMode.SetActive(!isSelectMode);
            selectMode.SetActive(isSelectMode);

            manager.SetSelectMode(isSelectMode);
            // The checked sprite marks that select mode is on.
            selectSprite.spriteName = isSelectMode ? "bt_play_check_on" : "bt_play_check";
        }
    }
}
