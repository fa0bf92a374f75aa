using UnityEngine;

/// <summary>
/// Call-list item that exposes whether its file is already present.
/// </summary>
public class CallContentsItem : SongItem
{
	public bool ExistItem
	{
		get
		{
			return isExistFile;
		}
	}
}
