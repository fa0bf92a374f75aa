/*
 * Holds one purchasable item read from a JSON object. The constructor copies seven string values,
 * and read-only properties expose them; nothing in the class reassigns them afterwards.
 */
using System;

public class PurchaseItem
{
    private string id;
    private string type;
    private string title;
    private string inAppId;
    private string image;
    private string price;
    private string subsType;
    /// <summary>
    /// Reads each field by its own key through Util.ToStringJSon. What a field holds when its key
    /// is absent depends on that helper.
    /// </summary>
    public PurchaseItem(JSONObject json)
    {
        id = Util.ToStringJSon(json, "id");
        type = Util.ToStringJSon(json, "type");
        title = Util.ToStringJSon(json, "title");
        inAppId = Util.ToStringJSon(json, "inAppId");
        image = Util.ToStringJSon(json, "image");
        price = Util.ToStringJSon(json, "price");
        subsType = Util.ToStringJSon(json, "subsType");
    }

    public string Id
    {
        get
        {
            return id;
        }
    }

    public string Image
    {
        get
        {
            return image;
        }
    }

    public string InAppId
    {
        get
        {
            return inAppId;
        }
    }

    public string Price
    {
        get
        {
            return price;
        }
    }

    public string Title
    {
        get
        {
            return title;
        }
    }

    public string Type
    {
        get
        {
            return type;
        }
    }
    public string SubsType
    {
        get
        {
            return subsType;
        }
    }

    /// <summary>
    /// Lists all seven properties in a fixed order. string.Format writes a null property as empty
    /// text.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[PurchaseItem: Id={0}, Image={1}, InAppId={2}, Price={3}, Title={4}, Type={5}, SubsType={6}]", Id, Image, InAppId, Price, Title, Type, SubsType);
    }
}
