using UnityEngine;

/// <summary>
/// Item group that switches every item between edit and normal look together.
/// </summary>
public class CallContentsItemGroup : SongItemGroup
{
    public void SelectMode(bool isSelectMode)
    {
        foreach (CallContentsItem item in itemList)
        {
            // true puts items into edit mode, false back to normal.
            if (isSelectMode)
            {
                item.SetEditMode();
            }
            else
            {
                item.SetNormalMode();
            }
        }
    }
}
