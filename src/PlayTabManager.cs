using UnityEngine;

/// <summary>
/// Holds empty Start and Update methods only.
/// </summary>
public class PlayTabManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
