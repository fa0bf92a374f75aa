/*
 * Fetches FAQ entries from the notice API 10 at a time, starting with page 1 in Start, and adds
 * one FAQItem per entry to the grid. ShowMore requests the next page while the stored noticeCount
 * implies more pages.
 */
using UnityEngine;

public class FAQManager : MoreSub 
{	
	public UIGrid faqGrid;
	public GameObject faqItem;
	public UILabel titleLabel;
	protected string maxSize;
	public PopupManager popupmanager; 
	protected int currentPage = 1;
	
	private void Start() 
	{	
		HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiNotice("FAQ", currentPage.ToString(), "10"), false, delegate(string value) 
		{
			if (value == "error" || value == string.Empty) 
			{
				Debug.Log("FAQMANAGER : " + value);
			} 
			else 
			{
				JSONObject json = new JSONObject (value);
				JSONObject list = json.GetField ("noticeList");
                // The total count is kept as a string and parsed again on each ShowMore.
                maxSize = json.GetField ("noticeCount").ToString();
				foreach (JSONObject notice in list.list) 
				{
					GameObject NoticeItem = NGUITools.AddChild(faqGrid.gameObject, faqItem);
		            NoticeItem.GetComponent<FAQItem>().SetInfos(this, new FAQInfo(notice));
				}

				faqGrid.Reposition();
			}
		});
	}
	
	private void ShowMore()
	{
		Debug.Log("NO FAQ ITEM");
		// A noticeCount of 25 gives 25 / 10 = 2, so pages 2 and 3 can be requested (while
		// currentPage is 1 and 2), and the call stops once currentPage reaches 3.
		if(currentPage <= int.Parse(maxSize) / 10)
		{
			currentPage++;
			HttpInstance.Instance.GetHttpContent(CalnovexConfig.GetApiNotice("FAQ", currentPage.ToString(), "10"), false, delegate(string value) 
			{
				if (value == "error" || value == string.Empty) 
				{
					Debug.Log("FAQMANAGER : " + value);
					// The page is asked for again by the next ShowMore.
					currentPage--;
				} 
				else 
				{
					JSONObject json = new JSONObject (value);
					JSONObject list = json.GetField ("noticeList");
	                maxSize = json.GetField ("noticeCount").ToString();
					foreach (JSONObject notice in list.list) 
					{
						GameObject NoticeItem = NGUITools.AddChild(faqGrid.gameObject, faqItem);
						NoticeItem.GetComponent<FAQItem>().SetInfos(this, new FAQInfo(notice));
				    }
			
					faqGrid.Reposition();
				}
			});
		}
	}

    public void OpenFAQPopup(NoticeInfo info)
    {
        Debug.Log(info.ToString());

    }
}
