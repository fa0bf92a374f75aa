using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bundle of content packs listed by id, with purchase state taken from its own flag or from its
/// members.
/// </summary>
public class Package
{
    string id;
    string type;
    string title;

    int price;
    bool purchased;

    List<string> contentsPacks;

    string contentsKey;
    bool testYN;

    string msgImage;
    string popImage;

    MainContentsItem mainContentsItem;
    MainPackageItem mainPackageItem;

    /// <summary>
    /// Starts true, so Purchased reads true until Refresh finds a pack that is not bought.
    /// </summary>
    bool isAllPurchase = true;

    public Package(JSONObject json)
    {
        id = Util.ToStringJSon(json, "id");
        type = Util.ToStringJSon(json, "type");

        title = Util.ToStringJSon(json, "title");

        price = Util.ToIntJSon(json, "price");
        purchased = Util.ToBoolJSon(json, "purchased");

        contentsPacks = Util.ToStringListJSon(json, "contentPacks");

        contentsKey = Util.ToStringJSon(json, "contentKey");
        testYN = Util.ToBoolJSon(json, "testYN");

        msgImage = Util.ToStringJSon(json, "msgImage");
        popImage = Util.ToStringJSon(json, "popImage");
    }

    public string Id
    {
        get
        {
            return id;
        }
    }

    public string Type
    {
        get
        {
            return type;
        }
    }

    public string Title
    {
        get
        {
            return title;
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
        // A package counts as bought when it was bought itself or when every listed pack it could
        // find is bought.
        get
        {
            return purchased || isAllPurchase;
        }
        set
        {
            this.purchased = value;
        }
    }

    public string ContentsKey
    {
        get
        {
            return contentsKey;
        }
    }

    public bool TestYN
    {
        get
        {
            return testYN;
        }
    }

    public string MessageImage
    {
        get
        {
            return msgImage;
        }
    }

    public string PopupImage
    {
        get
        {
            return popImage;
        }
    }

    public bool IsIncludeItem(string id)
    {
        return contentsPacks.Contains(id);
    }

    public List<string> ContentsPacks
    {
        get
        {
            return contentsPacks;
        }
    }
    public void SetMainContents(MainContentsItem mainContentsItem)
    {
        this.mainContentsItem = mainContentsItem;
    }

    public MainContentsItem GetMainContents()
    {
        return mainContentsItem;
    }

    public void SetMainPackageItem(MainPackageItem mainPackageItem)
    {
        this.mainPackageItem = mainPackageItem;
    }

    public MainPackageItem GetMainPackageItem()
    {
        return mainPackageItem;
    }

    /// <summary>
    /// Recomputes isAllPurchase. An empty pack list, empty ids and unknown ids all leave it true.
    /// </summary>
    public void Refresh()
    {
        isAllPurchase = true;

        foreach (string itemData in contentsPacks)
        {
            if (string.IsNullOrEmpty(itemData))
            {
                continue;
            }

            // The direct cast throws if the stored content is of another Contents type.
            CTPororoPhone contents = (CTPororoPhone)InstanceDB.Instance.GetPhoneContents(itemData);
            if (contents == null)
            {
                continue;
            }

            if (!contents.Purchased)
            {
                isAllPurchase = false;
                // One unbought pack settles the result, so the loop stops there.
                break;
            }
        }
    }
}
