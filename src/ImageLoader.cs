/*
 * Coroutine that fetches a path through WWW, hands its texture to the callback, then disposes of
 * the request.
 */
using System;
using UnityEngine;
using System.Collections;

public class ImageLoader : MonoBehaviour {

    public static IEnumerator GetFileCacheImage(string path, Action<Texture> result){
	    using (WWW www = new WWW(path)) {
	        yield return www;
	        result(www.texture);
	    }
	}
}
