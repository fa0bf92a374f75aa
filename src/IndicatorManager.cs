/*
 * Spins a sprite forever from Start, turning it 10 degrees every 0.1 seconds, so one full turn
 * takes about 3.6 seconds.
 */
using UnityEngine;
using System.Collections;

public class IndicatorManager : MonoBehaviour {
	public UISprite spinobj;


	void Start() {
		StartCoroutine(SpinObject());
	}

	IEnumerator SpinObject() {
		float added = 0f;
		while(true) {
			yield return new WaitForSeconds(0.1f);
			added += 10;
			spinobj.transform.localRotation = Quaternion.Euler(0, 0, added);
		}
	}
}
