/*
 * Holds one purchasable store entry read from a JSON object. The constructor copies seven string
 * fields through Util.ToStringJSon and maps the type string to a MainPurchaseType, and read-only
 * properties expose the fields. GetPurchaseInfo packs four of the fields into one
 * percent-separated string, which MainPurchaseSubMenu.Purchase passes to the popup.
 */
using UnityEngine;

public class MainPurchaseItem
{
	private string id;
	private string type;
	private string title;
	private string inAppId;
	private string image;
	private string price;
	private string subsType;

	public MainPurchaseType purchaseType;

	public MainPurchaseItem (JSONObject json)
	{
		id = Util.ToStringJSon (json, "id");
		type = Util.ToStringJSon (json, "type");
		title = Util.ToStringJSon (json, "title");;
		inAppId = Util.ToStringJSon (json, "inAppId");
		image = Util.ToStringJSon (json, "image");
		price = Util.ToStringJSon (json, "price");
		subsType = Util.ToStringJSon(json, "subsType");
		
		// Only the exact, case-sensitive value "PERIOD" gives Period. "POINT", any other text, and
		// whatever Util.ToStringJSon returns for a missing key all give Point.
		if (type == "PERIOD")
			purchaseType = MainPurchaseType.Period;
		else if (type == "POINT")
			purchaseType = MainPurchaseType.Point;
		else
			purchaseType = MainPurchaseType.Point;
	}
	
	public string Id {
		get {
			return id;
		}
	}

	public string Image {
		get {
			return image;
		}
	}

	public string InAppId {
		get {
			return inAppId;
		}
	}

	public string Price {
		get {
			return price;
		}
	}

	public string Title {
		get {
			return title;
		}
	}

	public string Type {
		get {
			return type;
		}
	}

	public string SubsType {
		get {
			return subsType;
		}
	}

	public override string ToString ()
	{
		return string.Format ("[MainPurchaseItem: Id={0}, Image={1}, InAppId={2}, Price={3}, Title={4}, Type={5}, SubsType={6}]", Id, Image, InAppId, Price, Title, Type, SubsType);
	}

	public string GetPurchaseInfo() {
		// The order is InAppId, Id, Title, Price. For example, inAppId "a", id "7", title "T" and
		// price "990" give "a%7%T%990".
		return InAppId + "%" + Id + "%" + Title + "%" + Price;
	}

}
