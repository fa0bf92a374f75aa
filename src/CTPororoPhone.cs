using UnityEngine;

/// <summary>
/// Phone-call content whose files sit under a folder per subType.
/// </summary>
public class CTPororoPhone : Contents
{
    string subType;
	string fileVersion;

	int dcPrice;
	bool immortal;
	
	string backgroundName;
	bool reviewItem;

    MainContentsItem mainContentsItem;

	public CTPororoPhone()
	{
	}

    public CTPororoPhone(JSONObject json) : base(json)
    {       
		// Set after the base constructor, because SetInfos has already run from inside it.
		fileType = FileType.PororoPhone;        
    }

    public override void SetInfos(JSONObject json)
    {
        base.SetInfos(json);

        dcPrice = Util.ToIntJSon(json, "dcPrice");

        immortal = Util.ToBoolJSon(json, "immortal");

        subType = Util.ToStringJSon(json, "subType");
		fileVersion = Util.ToStringJSon(json, "fileVersion");

        backgroundName = Util.ToStringJSon(json, "bgImage");
		reviewItem = false;

        // The group is the subType, so items are grouped the same way their files are foldered.
        groupId = subType;
    }

	public string BackgroundName
	{
		get
		{
			return backgroundName;
		}
	}

	public int DcPrice
	{
		get
		{
			return dcPrice;
		}
	}

	public bool Immortal
	{
		get
		{
			return immortal;
		}
	}

	public string SubType
	{
		get
		{
			return subType;
		}
	}

	public string FileVersion
	{
		get
		{
			return fileVersion;
		}
	}

	public override string GetFilePath()
	{
        // For example, subType "a" and Id "b" give "a/b/".
        return subType + "/" + Id + "/";
	}

    public void SetMainContents(MainContentsItem mainContentsItem)
    {
        this.mainContentsItem = mainContentsItem;
    }

    public MainContentsItem GetMainContents()
    {
        return mainContentsItem;
    }

    /// <summary>
    /// Like the base version, but it also passes subType and does not log.
    /// </summary>
    public override DownloadInfo GetDownloadInfo(UISlider progress, UILabel label)
    {
        if (downInfo == null)
        {
            downInfo = new DownloadInfo(Id, string.Empty, File, Size, this.FileType, subType);
        }

        downInfo.Progress = progress;
        downInfo.StatusInfo = label;

        return downInfo;
    }

	public bool ReviewItem
	{
		get
		{
			return reviewItem;
		}
	}
}
