/*
 * Pulses a list of sprites one at a time by resizing them. After delayTime, the current sprite
 * grows by ani each step for frameCount steps and then shrinks back by the same amount; this
 * repeats loopCount times before the next sprite takes its turn in a cycle. Original sizes are
 * captured in Awake and restored each time the component is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PongPong : MonoBehaviour {

    public UISprite[] aniObjs;
    private Vector2[] orgSize;

    public Vector2 ani = new Vector3(-10, 10);

    public int frameCount = 7;
    public int loopCount = 2;
	public float delayTime = 1f;

	void Awake () {
        orgSize = new Vector2[aniObjs.Length];

        for (int i = 0; i < aniObjs.Length; i++) {
            orgSize[i] = aniObjs[i].localSize;
        }
    }

    void OnEnable() {
        RestoreScale();
        StartCoroutine(PongPongAni(0));
    }

    private void RestoreScale() {

        for (int i = 0; i < aniObjs.Length; i++) {
            aniObjs[i].width = (int)orgSize[i].x;
            aniObjs[i].height = (int)orgSize[i].y;
        }
    }

    private IEnumerator PongPongAni(int idx) {
		
		yield return new WaitForSeconds(delayTime);
		
        for (int j = 0; j < loopCount; j++) {

            // Each step lasts two frames. With the defaults there are 7 growing and 7 shrinking
            // steps, so one pulse takes 28 frames, and at the peak the width is 70 smaller and the
            // height 70 larger.
            for (int i = 0; i < frameCount * 2; i++) {

                if (frameCount > i) {
                    aniObjs[idx].width += (int)ani.x;
                    aniObjs[idx].height += (int)ani.y;
                }
                else {
                    aniObjs[idx].width -= (int)ani.x;
                    aniObjs[idx].height -= (int)ani.y;
                }

                yield return null;
                yield return null;
            }
        }

        idx++;

        if (idx >= aniObjs.Length) {
            idx = 0;
        }

        // Restarts on the next sprite, wrapping back to index 0, so the cycle runs until the
        // object is disabled.
        yield return StartCoroutine(PongPongAni(idx));
    }
}
