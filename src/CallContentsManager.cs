using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the loading animation around the call-contents panel and routes mode changes to the item
/// manager.
/// </summary>
public class CallContentsManager : MonoBehaviour
{
	#region Linker
	public UISprite loadingAni;
	public UISprite rotateBg;
	public GameObject ContentsPanel;
	public CCMenu ccMenu;

	ICallContentsItemGroupManager ccItemManager;
	CallContentsItemGroupManager ccItemManagerSong;
	public GameObject vodTab;
	#endregion

	bool isSong;

	public bool delayFlag = true;
	public float delay = 0.05f;

	const int ANI_FRAME_COUNT = 15;

	void Awake()
	{
		ccMenu.SetManager(this);
	}

	void OnEnable()
	{
		ShowContents();
	}

	/// <summary>
	/// Fetches the item manager on first call only. Only the song case assigns ccItemManager, so
	/// SetSelectMode and DownCancel need an earlier song setup. The video tab is hidden for songs.
	/// </summary>
	public void SetSongFlag(bool isSong)
	{
		this.isSong = isSong;

		if (ccItemManagerSong == null)
		{
			ccItemManagerSong = GetComponent<CallContentsItemGroupManager>();
			ccItemManagerSong.SetCallContentsManager(this);
		}

		if (isSong)
		{
			ccItemManager = ccItemManagerSong;
		}

		vodTab.gameObject.SetActive(!isSong);
	}

	public void ShowContents()
	{
		StartCoroutine(LoadingStart(true));
	}

	/// <summary>
	/// Loading sequence: frames 1 to 15 forward, grow the ring, spin while data loads, shrink,
	/// frames 15 to 0 back, then finish.
	/// </summary>
	IEnumerator LoadingStart(bool isShowContents)
	{
		loadingAni.enabled = true;
		rotateBg.enabled = false;

		for (int i = 1; i <= ANI_FRAME_COUNT; i++)
		{
			loadingAni.spriteName = "effect_change_" + (i);

			if (i == ANI_FRAME_COUNT)
			{
				rotateBg.enabled = true;
			}

			// delayFlag waits one frame per step; otherwise each step waits delay seconds (0.05 by
			// default).
			if (delayFlag)
			{
				yield return null;
			}
			else
			{
				yield return new WaitForSeconds(delay);
			}
		}

		// The panel switches while the animation still covers the screen.
		ContentsPanel.SetActive(isShowContents);

		if (isShowContents)
		{
			NGUITools.Broadcast("ShowCallContentsPanelBG");
			AppData.Instance.ClearCallContentsDic();

			ccMenu.ChangePlayMode();
		}
		else
		{
            NGUITools.Broadcast("HideCallContentsPanel");
		}

		// Five steps of 1.05 grow the ring by about 1.28 times; the shrink loop below divides by
		// the same factor, so its scale returns to where it started.
		for (int i = 0; i < 5; i++)
		{
			if (delayFlag)
			{
				yield return null;
			}
			else
			{
				yield return new WaitForSeconds(delay);
			}

			rotateBg.transform.localScale *= 1.05f;
		}

		while (!AppData.Instance.IsContentsDataLoadEnd)
		{
			// 36 steps of 10 degrees make one full turn per pass.
			for (int j = 0; j < 36; j++)
			{
				if (delayFlag)
				{
					yield return null;
				}
				else
				{
					yield return new WaitForSeconds(delay);
				}
				rotateBg.transform.Rotate(new Vector3(0, 0, 10));
			}

			// When showing contents only one turn is played, even if data is still loading.
			if (isShowContents)
			{
				break;
			}
		}

		for (int i = 0; i < 5; i++)
		{
			if (delayFlag)
			{
				yield return null;
			}
			else
			{
				yield return new WaitForSeconds(delay);
			}

			rotateBg.transform.localScale /= 1.05f;
		}
		rotateBg.enabled = false;

		for (int i = ANI_FRAME_COUNT; i >= 0; i--)
		{
			loadingAni.spriteName = "effect_change_" + (i);

			if (delayFlag)
			{
				yield return null;
			}
			else
			{
				yield return new WaitForSeconds(delay);
			}
		}
		loadingAni.enabled = false;

		// Closing hangs up and clears the load flag, so the next open waits for data again.
		if (!isShowContents)
		{
			HangUpPhone();
            AppData.Instance.IsContentsLoadEnd = false;
		}
        else
        {
            if(isSong)
            {
                NGUITools.Broadcast("PlayButtonSound", "songselect");
            }
        }
	}

	public void HangUpPhone()
	{
        ContentsPanel.SetActive(false);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears the selection flag, then plays the sequence that ends by hanging up.
	/// </summary>
	public void PlayByItem()
	{
        AppData.Instance.IsContentsSelect = false;
		StartCoroutine(LoadingStart(false));
	}

	public void SetSelectMode(bool isSelectMode)
	{
		ccItemManager.SetPlaySelectMode(isSelectMode);
	}

	void DownlaodCancel()
	{
		StartCoroutine(DownCancel());
	}

	IEnumerator DownCancel()
	{
		ccItemManager.DownloadCancel();

		yield return null;
	}
}
