using UnityEngine;

/// <summary>
/// Only carries a WebLinkType value set on the component; its Start and Update are empty.
/// </summary>
public class WebLink : MonoBehaviour 
{
    public WebLinkType webLinkType;

	void Start () 
    {
	}
	
	void Update () 
    {
	
	}
}
