/*
 * Holds one talk type string on a game object, set from the inspector.
 */
using UnityEngine;

public class PlusBtnManager : MonoBehaviour
{
	public string talkType;
}
