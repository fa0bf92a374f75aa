using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Song item group manager that also exposes its members through the call-contents interface.
/// </summary>
public class CallContentsItemGroupManager : SongItemGroupManager, ICallContentsItemGroupManager
{
    CallContentsManager ccManager;

    public void SetCallContentsManager(CallContentsManager ccManager)
    {
        this.ccManager = ccManager;
    }

    /// <summary>
    /// Forwards the flag unchanged to every group; true means select or edit mode.
    /// </summary>
    public void SetPlaySelectMode(bool isSelectMode)
    {
        foreach (CallContentsItemGroup group in itemGroupList)
        {
            group.SelectMode(isSelectMode);
        }
    }

    #region ICallContentsItemGroupManager
    /// <summary>
    /// Explicit interface members just forward to the inherited methods, so callers holding the
    /// interface reach the same behaviour.
    /// </summary>
    void ICallContentsItemGroupManager.SetItems(string key)
    {
        SetItems(key);
    }

    void ICallContentsItemGroupManager.SetItemList(PlaySubMenu subMenu, Dictionary<string, List<Contents>> dic)
    {
        SetItemList(subMenu, dic);
    }

    void ICallContentsItemGroupManager.DownloadCancel()
    {
        DownloadCancel();
    }
    #endregion
}
