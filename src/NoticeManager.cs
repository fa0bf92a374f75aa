/*
 * Fetches notices from the notice API 10 at a time, starting with page 1 in Start, and adds one
 * NoticeItem per entry to the grid. ShowMore asks for the next page while the stored noticeCount
 * implies more pages exist.
 */
using UnityEngine;

public class NoticeManager : MoreSub 
{	
	public UIGrid noticeGrid;
	public GameObject noticeItem;
	public UILabel titleLabel;
	protected string maxSize;
	public PopupManager popupmanager; 
	protected int currentPage = 1;
	
	private void Start() 
	{	
		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiNotice("NOTICE", currentPage.ToString(), "10"), false, delegate(string value) 
		{
			if (value == "error" || value == string.Empty) 
			{
				Debug.Log("NOTICEMANAGER : " + value);
			} 
			else 
			{
				JSONObject json = new JSONObject (value);
				JSONObject list = json.GetField ("noticeList");
                // The total is kept as a string and parsed again on each ShowMore.
                maxSize = json.GetField ("noticeCount").ToString();
				foreach (JSONObject notice in list.list) 
				{
					GameObject NoticeItem = NGUITools.AddChild(noticeGrid.gameObject, noticeItem);
		            NoticeItem.GetComponent<NoticeItem>().SetInfos(this, new NoticeInfo(notice));
				}
				noticeGrid.Reposition();
			}
		});
	}
	
	private void ShowMore()
	{
		Debug.Log("NO NOTICE ITEM");
		// A noticeCount of 25 gives 25 / 10 = 2, so pages 2 and 3 can be requested, and the call
		// stops once currentPage reaches 3.
		if(currentPage <= int.Parse(maxSize) / 10)
		{
			Debug.Log("EXIST NOTICE ITEM");
			// The page number is advanced before the request is sent, so a failed reply still
			// moves currentPage forward.
			currentPage++;
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiNotice("NOTICE", currentPage.ToString(), "10"), false, delegate(string value) 
			{
				if (value == "error" || value == string.Empty) 
				{
					Debug.Log("NOTICEMANAGER : " + value);
				} 
				else 
				{
					JSONObject json = new JSONObject (value);
					JSONObject list = json.GetField ("noticeList");
	                maxSize = json.GetField ("noticeCount").ToString();
					foreach (JSONObject notice in list.list) 
					{						
						GameObject NoticeItem = NGUITools.AddChild(noticeGrid.gameObject, noticeItem);
		            	NoticeItem.GetComponent<NoticeItem>().SetInfos(this, new NoticeInfo(notice));
				    }
					noticeGrid.Reposition();
				}
			});
		}
	}
}
