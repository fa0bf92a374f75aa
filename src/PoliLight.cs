/*
 * Blinks a row of light sprites by stepping each one's alpha up and down every 0.1 seconds. Lights
 * start in pairs (0 and 4, then 1 and 3, then 2 and 5), 0.2 seconds apart, so lightList needs at
 * least six sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoliLight : MonoBehaviour {

	private const float HIDE_VALUE =  0.33f;

	public List<UISprite> lightList;

	public void Start() {
		StartCoroutine (DelayAnimationTime ());
	}

	private IEnumerator LightAnimation(int indexNum) {

		UISprite lightItem = lightList[indexNum];
		// Each light starts almost invisible and rises by HIDE_VALUE per step until its direction
		// flips.
		lightItem.alpha = 0.01f;
		bool isHide = false;
		int loopCount = 0;
		while(true){
			if(isHide) {
				lightItem.alpha -= HIDE_VALUE;
			} else {
				lightItem.alpha += HIDE_VALUE;
			}



			if(lightItem.alpha < 0.1 || lightItem.alpha == 1) {
				isHide = !isHide;
				loopCount ++;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator DelayAnimationTime() {
		yield return new WaitForSeconds (0.2f);
		StartCoroutine(LightAnimation(0));
		StartCoroutine(LightAnimation(4));
		yield return new WaitForSeconds (0.2f);
		StartCoroutine(LightAnimation(1));
		StartCoroutine(LightAnimation(3));
		yield return new WaitForSeconds (0.2f);
		StartCoroutine(LightAnimation(2));
		StartCoroutine(LightAnimation(5));
	}

}
