/*
 * Pulses this object's scale. After delayTime, it adds 0.01 to the x and y scale each frame for
 * frameCount frames, removes it over the next frameCount frames, repeats this loopCount times and
 * then starts over. The scale captured in Awake is restored when the component is disabled.
 */
using UnityEngine;
using System.Collections;

public class PongPong2 : MonoBehaviour {

    public Vector2 ani = new Vector3(-10, 10);

    public int frameCount = 7;
    public int loopCount = 2;
	public float delayTime = 1;

    private Vector3 baseScale;

    void Awake() {
        baseScale = transform.localScale;
    }

    void OnEnable() {
        StartCoroutine(PongPongAni(0));
    }

    // Disabling stops the animation, so the scale it had grown is put back.
    void OnDisable() {
        transform.localScale = baseScale;
    }

   

    private IEnumerator PongPongAni(int idx) {

        yield return new WaitForSeconds(delayTime);

        for (int j = 0; j < loopCount; j++) {

            for (int i = 0; i < frameCount * 2; i++) {

                // With the default frameCount of 7, the peak scale is baseScale plus 0.07 on x and
                // y.
                if (frameCount > i) {
                    transform.localScale += new Vector3(0.01f, 0.01f, 0);
                }
                else {
                    transform.localScale -= new Vector3(0.01f, 0.01f, 0);
                }

                yield return null;
            }
        }

      


        yield return StartCoroutine(PongPongAni(idx));
    }
}
