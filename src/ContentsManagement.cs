/*
 * Lists the downloaded content folders so the user can check rows and delete them. On enable,
 * LoadData rescans the content folder into a static dictionary, the old rows are destroyed, and
 * one row is built per entry. Deleting asks for confirmation through a native dialog, then removes
 * each checked entry's record and folder, and lays the grid out again two frames later.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class ContentsManagement : MoreSub
{
    const string FILE_CONT_DB = "contents_manage.txt";
    /// <summary>
    /// This map is static and keyed by content Id, so every instance and the static Add/Remove
    /// methods share it, and each id appears at most once.
    /// </summary>
    private static Dictionary<string, ContentsManageInfo> contentsList = new Dictionary<string, ContentsManageInfo>();

    public UISprite barContents;
    public UISprite btnDelete;
    public UISprite btnSelectAll;
    public UIDraggablePanel dragPanel;
    public UIGrid grid;
    public GameObject contentsItem;

    public UISprite deleteBtn;

    void OnEnable()
    {
        
        Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, barContents, "bar_contents");
        Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, btnSelectAll, "bt_contents_all");
        Util.SetSprite(AtlasConfig.Instance.AsPurchasePopup, btnDelete, "bt_contents_del_1");

        LoadData();
        
        // Destroy only takes effect at the end of the frame, so the old rows still count as grid
        // children while the new ones are added; the grid is laid out once they are gone.
        Clear();
        
        Debug.Log(contentsList.Count);
		
		// With no content, the method returns before GridRefresh starts, so the grid is not
		// repositioned after the old rows are cleared.
		if(contentsList.Count <= 0)
		{
			return;
		}
		
		
		// Instantiate Item and set info
		foreach(KeyValuePair<string, ContentsManageInfo> pair in contentsList)
		{
			GameObject contentsListItem = NGUITools.AddChild(grid.gameObject, contentsItem);
			ContentsManageList contList = contentsListItem.GetComponent<ContentsManageList>();
			contList.SetContentsInfo(pair.Value);
		}		
		// The grid repositions a frame later, after the old rows are gone and all the new ones exist.
		StartCoroutine(GridRefresh());
    }

	protected override void Back ()
	{
		SelectAll(false);
		base.Back ();
	}
	
	private void Clear()
	{
		// Destroy is deferred to the end of the frame, so childCount and the child indices stay
		// stable while this loop runs.
		for(int i = 0; i < grid.transform.childCount; i++)
		{
			Destroy(grid.transform.GetChild(i).gameObject);
		}
	}
	
	private void Delete()
	{
		StartCoroutine(DeleteProcess());
	}
	
	private IEnumerator DeleteProcess()
	{
		// If no row is checked, the coroutine ends before any popup opens.
		bool noSelect = true;
		
		for(int i = 0; i < grid.transform.childCount; i++)
		{
			Transform child = grid.transform.GetChild(i);
			if(child.GetComponent<ContentsManageList>().ButtonOnOff == true)
			{
				noSelect = false;
				break;
			}
		}
		
		if(noSelect == true)
		{
			yield break;
		}
		
		Debug.Log("Delete contents");
		ExternalInterface.Instance.OpenDialogPopup(InfoMessage.Instance.CONTENTS_DELETE_TITLE,InfoMessage.Instance.CONTENTS_DELETE_MESSAGE);
		PopupReturnType result = PopupReturnType.None;
		
		// Popup Return Waiting
		while(result == PopupReturnType.None)
		{
			yield return null;
			result = NativeManager.Instance.GetPopupReturnType();
		}
		
		Debug.Log(result);
		// Any answer other than Ok, such as cancel, leaves every row and folder untouched.
		if(result != PopupReturnType.Ok)
		{
			yield break;
		}
				
		// Destroyed rows stay children until the end of the frame, so GetChild(i) keeps pointing
		// at the same rows for the whole loop.
		for(int i = 0; i < grid.transform.childCount; i++)
		{
			Transform child = grid.transform.GetChild(i);
			
			if(!child.GetComponent<ContentsManageList>().ButtonOnOff)
			{
				continue;
			}
		
			// This removes the dictionary entry and recursively deletes that content's folder on
			// disk.
			RemoveContentsList(child.GetComponent<ContentsManageList>().GetContentsInfo());
			Destroy(grid.transform.GetChild(i).gameObject);
		}
		
		StartCoroutine(GridRefresh());
	}
	
	private IEnumerator GridRefresh()
	{
		// ready confirm delete popup ( after delete check item in grid )
		yield return null;
		grid.repositionNow = true;
		// A second frame passes so the grid has repositioned before the scroll panel is reset to
		// the top.
		yield return null;
		dragPanel.ResetPosition();
		Refresh();
	}
	
	/// <summary>
	/// This selects every row when at least one is unchecked, and otherwise clears them all. With 3
	/// rows and 2 checked, all 3 become checked; with all 3 checked, all are cleared; with no rows,
	/// nothing happens.
	/// </summary>
	private void SelectAll()
	{
		bool select = false;
		
		if(grid.transform.childCount != 0)
		{
			for(int i = 0; i < grid.transform.childCount; i++)
			{
				ContentsManageList child = grid.transform.GetChild(i).GetComponent<ContentsManageList>();
				if(child.ButtonOnOff == false)
				{
					select = true;
					break;
				}
			}
		}
		
		SelectAll(select);
	}
	
	private void SelectAll(bool isSelectAll)
	{
		if(grid.transform.childCount != 0)
		{
			
			for(int i = 0; i < grid.transform.childCount; i++)
			{
				ContentsManageList child = grid.transform.GetChild(i).GetComponent<ContentsManageList>();

				child.ButtonOnOff = isSelectAll;
				child.SetButtonImage(isSelectAll);
			}
		}
	}

    public void Refresh()
    {
    }
    
    /// <summary>
    /// Rebuilds the map from disk. Every folder two levels below PororoPhoneFolder is treated as a
    /// content id and looked up in InstanceDB.
    /// </summary>
    public static void LoadData()
    {		
		if(contentsList.Count > 0)
		{
			contentsList.Clear();
		}
		
		DirectoryInfo folderInfo = new DirectoryInfo(CalnovexConfig.PororoPhoneFolder);
	
		foreach(DirectoryInfo di in folderInfo.GetDirectories())
		{
			foreach(DirectoryInfo sub_di in di.GetDirectories())
			{
				string id = sub_di.Name;
                CTPororoPhone cont = InstanceDB.Instance.GetPhoneContents(id) as CTPororoPhone;								
				
				// Folders without a matching record, and records marked Immortal, are left off the
				// list, so they can never be chosen for deletion.
				if(cont == null)
				{
					continue;
				}
				
				if(cont.Immortal == true)
				{
					continue;
				}		
				
				ContentsManageInfo contInfo = new ContentsManageInfo(cont);				
				AddContentsList(contInfo);
			}
		}
    }

    public static void AddContentsList(CTPororoPhone pororoPhone)
    {
		ContentsManageInfo contInfo = new ContentsManageInfo(pororoPhone);
        AddContentsList(contInfo);
    }

    private static void AddContentsList(ContentsManageInfo contInfo)
    {
        if (contInfo == null || contentsList == null)
        {
            return;
        }

        // For a duplicate id, the first entry added is kept.
        if (contentsList.ContainsKey(contInfo.Id))
        {
            return;
        }

        contentsList.Add(contInfo.Id, contInfo);
    }
    
    public static void RemoveContentsList(ContentsManageInfo contInfo)
    {
        if (!contentsList.ContainsKey(contInfo.Id))
        {
            return;
        }

        contentsList.Remove(contInfo.Id);

		Debug.Log("DELETE CONTENTS DIRECTORY : " + contInfo.Path);
		DirectoryInfo di = new DirectoryInfo(contInfo.Path);
		// If the folder is already gone, only the map entry is removed.
		if(!di.Exists)
		{
			return;
		}
		
		di.Delete(true);
    }
}
