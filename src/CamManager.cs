using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the live camera during a call, or a no-camera picture when no camera is supported.
/// </summary>
public class CamManager : BasePanelManager
{
    /// <summary>
    /// Set once the camera has been started and stopped after a warm-up.
    /// </summary>
    public static bool isInitCam = false;

	WebCamDevice[] device;
	WebCamTexture webCameTexture;

    public UITexture camTexture;
	public UITexture noCamTexture;

	bool supportCam;
	public UISprite noCamCalnovex;

	/// <summary>
	/// Position, size and depth of the camera view, with arithmetic used to step between two
	/// layouts.
	/// </summary>
	struct CamInfo
	{
		public Vector3 position;
		public Vector2 size;
		public int depth;

		public override string ToString()
		{
			return position.ToString() + " : " + depth + " : " + size.ToString();
		}

		public static CamInfo operator +(CamInfo a, CamInfo b)
		{
			a.position += b.position;
			a.depth += b.depth;
			a.size += b.size;
			return a;
		}

		public static CamInfo operator -(CamInfo a, CamInfo b)
		{
			CamInfo temp;
			temp.position = a.position - b.position;
			temp.depth = a.depth - b.depth;
			temp.size = a.size - b.size;
			return temp;
		}

		/// <summary>
		/// Integer division truncates depth, so depth steps can fall short of the exact difference.
		/// </summary>
		public static CamInfo operator /(CamInfo a, int div)
		{
			CamInfo temp;
			temp.position = a.position / div;
			temp.depth = a.depth / div;
			temp.size = a.size / div;
			return temp;
		}
	}

	CamInfo orgInfo;
	CamInfo targetInfo;

	// Use this for initialization
	void Start()
	{
        // Without a device list the camera is never set up, and every later field stays unset.
        if(WebCamTexture.devices == null)
        {
            return;
        }

        orgInfo.position = camTexture.transform.localPosition;
		orgInfo.depth = camTexture.depth;
		orgInfo.size = camTexture.localSize;

		// Start from the layout placed in the scene; the target is the small corner view.
		SetCamInfo(orgInfo);

		targetInfo.position = new Vector3(-496, -180, 0);
		targetInfo.depth = 305;
		targetInfo.size = new Vector2(270, 240);

        device = WebCamTexture.devices;
        webCameTexture = new WebCamTexture();

        if (Application.isEditor)
        {
            if (device.Length > 0)
            {
                webCameTexture.deviceName = device[0].name;
            }
        }
        else
        {
            // On devices, the second camera is used when there are several, otherwise the only
            // one.
            if(device.Length == 1)
            {
                webCameTexture.deviceName = device[0].name;
            }
            else if (device.Length > 1)
            {
                webCameTexture.deviceName = device[1].name;
            }
        }

        camTexture.material.mainTexture = webCameTexture;
		camTexture.enabled = false;

		supportCam = GetSupportCam();

		if (supportCam)
		{
            // The view is turned to match the camera image orientation.
            transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 90)); 
		}

		StartCoroutine(InitCam());
	}

	/// <summary>
	/// Warms up the camera: runs it for 2 seconds, stops it, and only then marks it initialised.
	/// </summary>
	IEnumerator InitCam()
	{
		if (!supportCam)
		{
			yield break;
		}

		webCameTexture.Play();
		yield return new WaitForSeconds(2);
		webCameTexture.Stop();

        isInitCam = true;
    }

	bool GetSupportCam()
	{
        string osVersion = "Mac";
        string model = "Maverics";

        if (osVersion == "10")
        {
            if (model != null)
            {
                if (model.StartsWith("SHW") || model.StartsWith("SHV"))
                {
                    return false;
                }
            }
        }

        // In the editor, support depends on a camera actually being present.
        if (Application.isEditor)
		{
			return device.Length > 0;
		}

		return true;
	}

	public override void PororoCall(CTPororoPhone character)
	{
		string globalId = ExternalInterface.Instance.GetGlobalId();
		// SG uses the EN atlas, matching the locale mapping in InfoMessage.
		if(globalId == "SG")
		{
			globalId = "EN";
		}

		Util.SetSprite(Resources.Load<UIAtlas>("Atlas/Connection_" + globalId), noCamCalnovex, "cam_door");

		if (supportCam)
		{
			webCameTexture.Play();
            camTexture.enabled = true;
        }
		else
		{
			// The fallback image loads asynchronously, so it appears only when the callback runs.
			Util.GetCacheImage("file:///" + CalnovexConfig.CacheFolder + "popup_no_cam.png", (Texture value) =>
			{
				noCamTexture.enabled = true;
				noCamTexture.mainTexture = value;

				noCamTexture.MakePixelPerfect();
			});
		}
	}

	public override void HangUp(MenuType menuType)
	{
		CamReset();
	}

	/// <summary>
	/// Stops the camera and restores the original layout so the next call starts from it.
	/// </summary>
	void CamReset()
	{
		if (supportCam)
		{
			webCameTexture.Stop();
		}

		camTexture.enabled = false;
		SetCamInfo(orgInfo);
	}

	public override void PickUp()
	{
		if (supportCam)
		{
			MoveCam();
		}
		else
		{
			noCamTexture.enabled = false;
		}
	}

	void SetCamInfo(CamInfo info)
	{
        camTexture.transform.localPosition = info.position;
		camTexture.depth = info.depth;
		camTexture.width = (int)info.size.x;
		camTexture.height = (int)info.size.y;
	}

	void MoveCam()
	{
		StartCoroutine(MoveCam(10));
	}

    /// <summary>
    /// Each step adds a tenth of the difference. For x, with a start of 0 and a target of -496,
    /// that is -49.6 per step, so 10 steps reach -496. The final call snaps to the exact target,
    /// covering depth truncation and any other frame count.
    /// </summary>
    IEnumerator MoveCam(int frame)
    {
        CamInfo current = orgInfo;

        for (int i = 0; i < frame; i++)
        {
            current += (targetInfo - orgInfo) / 10;
            SetCamInfo(current);

            yield return null;
        }

        SetCamInfo(targetInfo);
    }

	public override void OpenMenu(MenuType menuType)
	{
	}
  
    /// <summary>
    /// Frees assets left unreferenced once the panel is disabled, such as atlases loaded by name.
    /// </summary>
    void OnDisable()
    {
        Resources.UnloadUnusedAssets();
    }
}
