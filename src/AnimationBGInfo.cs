/*
 * Parses one comma-separated background record into an id, file name, position and scale, and
 * keeps its map entries in a lazily created dictionary keyed by map id.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnimationBGInfo
{
	private string id;
	private string fileName;
	private Vector3 bgPosition;
	private Vector3 bgScale;
	private Dictionary<string, AnimationBGMapInfo> bgMapDic;

	public AnimationBGInfo ( string s )
	{
		// Spaces are stripped before splitting, so "bg1, back.png" gives fields "bg1" and
		// "back.png"; position is read from field 2 and scale from field 5.
		string[] infos = s.Replace(" ", string.Empty).Split(',');
		id = infos[0];
		fileName = infos[1];
		bgPosition = Util.GetPosition(infos,2);
		bgScale = Util.GetPosition(infos,5);
	}

	public string Id {
		get {
			return this.id;
		}
	}

	public string FileName {
		get {
			return this.fileName;
		}
	}

	public Vector3 BackgroundPosition {
		get {
			return this.bgPosition;
		}
	}

	public Vector3 BackgroundScale {
		get {
			return this.bgScale;
		}
	}

	public void AddBGMapInfo( AnimationBGMapInfo bgMapInfo ){
		if( bgMapDic == null ){
			bgMapDic = new Dictionary<string, AnimationBGMapInfo>();
		}
		// The first entry for an id wins; later duplicates are dropped silently.
		if( bgMapDic.ContainsKey(bgMapInfo.Id) ){
			return;
		}
		Debug.Log ("AddBGMapInfo : " + bgMapInfo.Id);
		bgMapDic.Add( bgMapInfo.Id, bgMapInfo );
	}

	public AnimationBGMapInfo GetBGMapInfo( string id ){
		Debug.Log ("GetBGMapInfo : " + id );
		// Returns null both when no map was ever added and when the id is unknown.
		if( bgMapDic == null ){
			return null;
		}
		if( !bgMapDic.ContainsKey(id) ){
			return null;
		}
		return bgMapDic[id];
	}

	public override string ToString ()
	{
		return string.Format ("[AnimationBGInfo: Id={0}, FileName={1}, BackgroundPosition={2}, BackgroundScale={3}]", Id, FileName, BackgroundPosition, BackgroundScale);
	}
}
