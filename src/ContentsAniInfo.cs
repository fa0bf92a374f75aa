/*
 * Parses a comma-separated camera record into an id, a camera position and paired zoom-out and
 * zoom-in steps; more records can be appended with AddZoomInfo, which adds one entry to each list
 * per call, so both lists stay the same length.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ContentsAniInfo
{
	private string id			          = null;
	private Vector3 cameraPosition 		  = Vector3.zero;
	private List<ZoomInfo> zoomInList 	  = new List<ZoomInfo>();
	private List<ZoomInfo> zoomOutList 	  = new List<ZoomInfo>();

	public ContentsAniInfo (string s)
	{
		// Unlike the background parsers, this split keeps spaces; field 1 is skipped and the
		// camera position starts at field 2.
		string[] infos = s.Split(',');
		id = infos[0];
		cameraPosition = Util.GetPosition (infos, 2);
		AddZoomInfo (infos);
	}

	public void AddZoomInfo (string s)
	{
		AddZoomInfo (s.Split(','));
	}

	public void AddZoomInfo (string[] infos)
	{
		// Each step reads its time at startIdx, position from startIdx+1 and rotation from
		// startIdx+5, so zoom-out uses 6, 7 and 11 and zoom-in uses 15, 16 and 20.
		AddZoomInfo (false, infos, 6);
		AddZoomInfo (true, infos, 15);
	}

	private void AddZoomInfo( bool zoomIn, string[] infos, int startIdx ){
		List<ZoomInfo> zoomInfoList = ( zoomIn ? zoomInList : zoomOutList );
		ZoomInfo zoomInfo = new ZoomInfo ();
		zoomInfo.zoomTime = Util.ParseFloat (infos [startIdx + 0]);
		zoomInfo.zoomPosition = Util.GetPosition (infos, startIdx + 1);
		zoomInfo.zoomRotate = Util.GetPosition (infos, startIdx + 5);
		zoomInfoList.Add (zoomInfo);
	}

	public string Id {
		get {
			return this.id;
		}
	}

	public Vector3 CameraPosition {
		get {
			return this.cameraPosition;
		}
	}

	public List<ZoomInfo> ZoomInList {
		get {
			return this.zoomInList;
		}
	}

	public List<ZoomInfo> ZoomOutList {
		get {
			return this.zoomOutList;
		}
	}

	public override string ToString ()
	{
		return string.Format ("[ContentsAniInfo: Id={0}, CameraPosition={1}, ZoomInList={2}, ZoomOutList={3}]", Id, CameraPosition,  ZoomInList, ZoomOutList);
	}
}
