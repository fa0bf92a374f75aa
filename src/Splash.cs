/*
 * Two seconds after start, switches this object's sprite to bg_login.
 */
using UnityEngine;
using System.Collections;

public class Splash : MonoBehaviour {

	IEnumerator Start () {
		yield return new WaitForSeconds(2f);

		GetComponent<UISprite> ().spriteName = "bg_login";
	}
}
