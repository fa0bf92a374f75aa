/*
 * Read-only record of a time attack product: the constructor copies seven string fields from a
 * JSON object through Util.ToStringJSon, and the properties and ToString expose them.
 */
using System;
using UnityEngine;
public class TimeAttackPopupItem{

	private string id;
	private string type;          
	private string title;         
	private string inAppId;       
	private string image;         
	private string price;
	private string subsType;
		
	/// <summary>
	/// Id is the value the popup uses for the purchase and must be non-empty there; SubsType
	/// decides whether it is a subscription, and the tile loads Image.
	/// </summary>
	public TimeAttackPopupItem(JSONObject json){

		id = Util.ToStringJSon(json, "id");
		type = Util.ToStringJSon(json, "type");
		title = Util.ToStringJSon(json, "title");
		inAppId = Util.ToStringJSon(json, "inAppId");
		image = Util.ToStringJSon(json, "image");
		price = Util.ToStringJSon(json, "price");
		subsType = Util.ToStringJSon(json, "subsType");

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
		return string.Format ("[TimeAttackPopupItem: Id={0}, Image={1}, InAppId={2}, Price={3}, Title={4}, Type={5}, SubsType={6}]", Id, Image, InAppId, Price, Title, Type, SubsType);
	}
}
