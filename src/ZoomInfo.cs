/// <summary>
/// One camera zoom step of a call animation.
/// </summary>
public class ZoomInfo {
	public float zoomTime;
	public UnityEngine.Vector3 zoomPosition;
	public UnityEngine.Vector3 zoomRotate;
}
