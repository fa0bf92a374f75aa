/*
 * On a tap, hides the button and flips the video sprite through video_2, video_3 and video_4 every
 * 0.3 s, three times over. That makes nine frames, about 2.7 s. It then plays filePath through
 * ExternalInterface and destroys its own GameObject, so SetFilePath must be called first.
 */
using UnityEngine;
using System.Collections;

public class VideoViewer : MonoBehaviour {

	const int LOOP_COUNT = 3;
	public UISprite video;
	public GameObject button;
	
	string filePath;
	
	public void SetFilePath(string filePath){
		this.filePath = filePath;
	}
	private void ShowVideo(){
		button.SetActive(false);
		StartCoroutine(ShowVideo(0.3f));
	}

    IEnumerator ShowVideo(float delay)
    {
		for(int loop = 0; loop < LOOP_COUNT; loop++)
		{
			for(int i = 2; i <= 4; i ++)
			{
				yield return new WaitForSeconds(delay);
		        video.spriteName = "video_" + i;
			}
		}
        ShowVod();
    }

    void ShowVod()
    {
        ExternalInterface.Instance.ShowVideo(filePath);
        DestroyObject(gameObject);
    }
}
