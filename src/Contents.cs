using UnityEngine;

/// <summary>
/// Kinds of content. Values follow declaration order, with None as 0.
/// </summary>
public enum FileType
{
    None = 0,
    Audio,              // 0.통화기
    Image,              // 1.카메라
    Movie,              // 2.시청하기(equal HtmlSource.)
    ServiceMovie,       // 3.시청하기(VOD)
    AudioWithMessage,   // 4.음성인식
    HtmlSource,         // 시청하기(equal Movie.)
    RepeatMovie,        // VOD 시청하기(반복)
    SousceBox,          // 소스박스 (텍스트)
	Mission,			// 미션
    PororoPhone,
    Title,
    BoxcarSelectAudio,  // 0.1 열차에서 선택 통화 
    BoxcarEvent,        // 0.2 열차 이벤트 (버튼클릭시 통화 또는 자동 통화도 있음)
	IndianShopIcon,		// 1.1 인도 상점아이콘
	IndianCharacterCard,// 1.2 인도 캐릭터카드
	ServiceVideoInfo,	// 3.2 서비스회사 비디오(캐릭터 소개 영상)
    SourceBoxKeyLink,   // 6.NID
    Music,
    WinterFestivalAudio,// 9.연구원 교수님 영상통화용
	WatchAndEarn,		// 10.영상연구소 동영상보고 별보상 받기
	KakaoDownload,      // 11.카카오 다운로드
    MarketPromotion,    // 12.마켓 홍보
	Unknown,
	Init, Cache, Provider = PororoPhone,
}

public interface IFreeCall
{
	void SetFreeCall();
}

/// <summary>
/// Base for downloadable content built from a JSON record.
/// </summary>
public abstract class Contents
{
	string id;

	string grayImage;
    string colorImage;
    int callpoint;
    string file;
	long size;
	long uncompressSize;

	int price;
	bool purchased;

    string title;

	protected DownloadInfo downInfo;
    protected string groupId;

	protected FileType fileType = FileType.None;

	protected int freetime;

	IFreeCall freeCallOwner;

    public Contents()
    {
    }

    /// <summary>
    /// Calls the virtual SetInfos, so a subclass override runs before the subclass constructor
    /// body.
    /// </summary>
    public Contents(JSONObject json)
    {
        SetInfos(json);
    }

    public virtual void SetInfos(JSONObject json)
    {
        id = Util.ToStringJSon(json, "id");
        title = Util.ToStringJSon(json, "title");

        grayImage = Util.ToStringJSon(json, "grayImage");
        colorImage = Util.ToStringJSon(json, "colorImage");

        file = Util.ToStringJSon(json, "file");

        size = Util.ToLongJSon(json, "size");
        uncompressSize = Util.ToLongJSon(json, "uncompressSize");

        price = Util.ToIntJSon(json, "price");
        purchased = Util.ToBoolJSon(json, "purchased");

		callpoint = Util.ToIntJSon(json, "callPoint");

		// Bought content always reports a price of 0, whatever the record says.
		price = purchased ? 0 : price;
    }

    public string Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public string GrayImage
    {
        get
        {
            return grayImage;
        }
    }
    
    public string ColorImage
    {
        get
        {
            return colorImage;
        }
    }

    public string File
    {
        get
        {
            return file;
        }
    }

    public long Size
    {
        get
        {
            return size;
        }
    }

    public long UncompressSize
    {
        get
        {
            return uncompressSize;
        }
    }

    public int Price
    {
        get
        {
            return price;
        }
        set
        {
            this.price = value;
        }
    }

    public bool Purchased
    {
        get
        {
            return purchased;
        }
        set
        {
            this.purchased = value;
        }
    }

    public int Callpoint
    {
        get
        {
            return callpoint;
        }
    }

    public string Title
    {
        get
        {
            return title;
        }
    }

    /// <summary>
    /// The download info is created once and reused. Later calls only rebind the progress bar and
    /// label, so id, file and size changed afterwards are not picked up.
    /// </summary>
    public virtual DownloadInfo GetDownloadInfo(UISlider progress, UILabel label)
    {
        if (downInfo == null)
        {
            downInfo = new DownloadInfo(id, string.Empty, file, size, fileType);
        }

        downInfo.Progress = progress;
        downInfo.StatusInfo = label;

		Debug.Log(id + ":" + file + ":" + size + ":" + fileType);

		return downInfo;
    }

    public FileType FileType
    {
        get
        {
            return fileType;
        }
    }
    
    public virtual bool IsUpdate()
    {
        return false;
    }

    public abstract string GetFilePath();

    public string GroupId
    {
        get
        {
            return groupId;
        }
    }

    public override string ToString()
    {
        return string.Format("[Contents: Id={0}, File={1}, Price={2}, Purchased={3}, GroupId={4}, Title={5}]", Id,
            File, Price, Purchased, groupId, title);
    }

	public int FreeTime
	{
		get
		{
			return freetime;
		}
		set
		{
			freetime = value;
		}
	}

	/// <summary>
	/// Does nothing until an owner is set with SetOwner.
	/// </summary>
	public void SetFreeTime()
	{
		if(freeCallOwner == null)
		{
			return;
		}

		freeCallOwner.SetFreeCall();
	}

	public void SetOwner(IFreeCall freeCallOwner)
	{
		this.freeCallOwner = freeCallOwner;
	}
}
