/*
 * Parses one comma-separated map record into a background id, file name, map id, zoom-in position
 * read from field 3 and zoom-in scale read from field 6.
 */
using UnityEngine;
using System;

public class AnimationBGMapInfo
{
	private string bgId;
	private string fileName;
	private string id;
	private Vector3 zoomInPosition;
	private Vector3 zoomInScale;
	private Vector3 zoomOutPosition;
	private Vector3 zoomOutScale;

	public AnimationBGMapInfo (string s)
	{
		// Spaces are removed first, so fields may be written with or without them.
		string[] infos = s.Replace(" ", string.Empty).Split(',');
		bgId = infos[0];
		fileName = infos[1];
		id = infos[2];
		zoomInPosition = Util.GetPosition( infos, 3);
		zoomInScale = Util.GetPosition (infos, 6);
		// Logs each record as soon as it is parsed.
		Debug.Log (ToString ());
	}

	public string BackgroundId{
		get{
			return this.bgId;
		}
	}

	public string FileName {
		get {
			return this.fileName;
		}
	}

	public string Id {
		get {
			return this.id;
		}
	}

	public Vector3 ZoomInPosition {
		get {
			return this.zoomInPosition;
		}
	}

	public Vector3 ZoomInScale {
		get {
			return this.zoomInScale;
		}
	}

	public Vector3 ZoomOutPosition {
		get {
			return this.zoomOutPosition;
		}
	}

	public Vector3 ZoomOutScale {
		get {
			return this.zoomOutScale;
		}
	}

	public override string ToString ()
	{
		return string.Format ("[AnimationBGMapInfo: BackgroundId={0}, FileName={1}, Id={2}, ZoomInPosition={3}, ZoomInScale={4}, ZoomOutPosition={5}, ZoomOutScale={6}]", BackgroundId, FileName, Id, ZoomInPosition, ZoomInScale, ZoomOutPosition, ZoomOutScale);
	}
}
