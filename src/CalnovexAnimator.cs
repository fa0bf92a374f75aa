using UnityEngine;
using System.Collections;

public class CalnovexAnimator : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	public float frame = 20f;


	public void Play(bool isForward)
	{
		// An earlier play still running is stopped, so only one moves the object.
		StopAllCoroutines();
		StartCoroutine(AnimationPlay(isForward));
	}

	IEnumerator AnimationPlay(bool isForward)
	{
		float aniFrame = frame;
		// The reverse animation always takes 5 steps, whatever frame is set to.
		if(!isForward) aniFrame = 5f;

		// This is the step per frame. For example, from.y -100, to.y 0 and frame 20 give v.y -5,
		// so the forward loop raises y by 5 per frame.
		Vector3 v = (from - to) / aniFrame;

		Vector3 target = from;
		if(isForward)
		{
			// Only y is tested. Forward motion assumes from.y is below to.y, and otherwise the
			// loop ends without moving.
			while(target.y < to.y)
			{
				yield return null;
				target -= v;
				// The last step stops at to, whatever the float rounding left.
				transform.localPosition = target.y < to.y ? target : to;
			}
		}
		else
		{
			target = to;
			while(target.y > from.y)
			{
				yield return null;
				target += v;
				transform.localPosition = target.y > from.y ? target : from;
			}
		}
	}
}
