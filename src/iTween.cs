using UnityEngine;

/// <summary>
/// Sample behaviour that slides its object 2 units along x and back forever, starting after 0.1
/// seconds.
/// </summary>
public class MoveSample : MonoBehaviour
{
	void Start()
	{
		// pingPong reverses at each end, so the object keeps oscillating around its start point.
		iTween.MoveBy(gameObject, iTween.Hash("x", 2, "easeType", "easeInOutExpo", "loopType", "pingPong", "delay", .1));
	}
}
public class RotateSample : MonoBehaviour
{
	void Start()
	{
		// RotateBy counts in full turns, so 0.25 is a quarter turn about x, swung back and forth.
		iTween.RotateBy(gameObject, iTween.Hash("x", .25, "easeType", "easeInOutBack", "loopType", "pingPong", "delay", .4));
	}
}

/// <summary>
/// Sample on-screen text drawn with immediate-mode GUI every frame.
/// </summary>
public class SampleInfo : MonoBehaviour
{
	void OnGUI()
	{
		GUILayout.Label("iTween can spin, shake, punch, move, handle audio, fade color and transparency \nand much more with each task needing only one line of code.");
		GUILayout.BeginHorizontal();
		GUILayout.Label("iTween works with C#, JavaScript and Boo. For full documentation and examples visit:");
		if(GUILayout.Button("http://itween.pixelplacement.com"))
		{
			Application.OpenURL("http://itween.pixelplacement.com");
		}
		GUILayout.EndHorizontal();
	}
}
