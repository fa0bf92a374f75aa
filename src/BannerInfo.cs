/*
 * Holds one banner read from a JSON object: the constructor copies id, image, title and type once
 * through the Util helpers, and the read-only properties return them unchanged.
 */
using System;
using UnityEngine;
public class BannerInfo{
	private int id;
	private string bannerType;
	private string title;
	private string bannerImage;

	public BannerInfo(JSONObject json){

		id = Util.ToIntJSon(json, "id");
		bannerImage = Util.ToStringJSon(json, "image");
		title = Util.ToStringJSon(json, "title");
		bannerType = Util.ToStringJSon(json, "type");

	}

	public int Id {
		get {
			return id;
		}
	}

	public string Type {
		get {
			return bannerType;
		}
	}

	public string Title {
		get {
			return title;
		}
	}

	public string BannerImage {
		get {
			return bannerImage;
		}
	}
}
