// Stand-in for NGUI 3.0.x panels and controls (UIPanel, UIGrid, UITable, UIDraggablePanel, UISlider, UIToggle, UIInput, UIRoot, UIButtonColor, UIImageButton, UIPlayTween).
using System;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector4 mClipRange;

	public float alpha { get { return mAlpha; } set { mAlpha = Math.Clamp(value, 0f, 1f); } }
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow = false;
	bool mStarted;

	void Start() { mStarted = true; Reposition(); }

	void Update()
	{
		if (repositionNow) { repositionNow = false; Reposition(); }
	}

	// Lays the active children out in cells, left to right (the default arrangement; no line limit is set).
	public void Reposition()
	{
		if (!mStarted) { repositionNow = true; return; }
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
		}
	}
}

public class UITable : MonoBehaviour
{
	void Start() { Reposition(); }

	// Lays the active children out left to right (no column count is set), each as wide as the widest
	// active widget inside it.
	public void Reposition()
	{
		float x = 0f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float w = 0f;
			foreach (UIWidget wd in t.GetComponentsInChildren<UIWidget>()) w = Math.Max(w, wd.width);
			t.localPosition = new Vector3(x, 0f, t.localPosition.z);
			x += w;
		}
	}
}

public class UIDraggablePanel : MonoBehaviour
{
	Vector3 mStartPos;
	Vector4 mStartClip;
	bool mStarted;

	void Start()
	{
		mStarted = true;
		mStartPos = transform.localPosition;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) mStartClip = p.clipRange;
	}

	// Scrolls back to where the panel started: its position and clip centre as they were at Start.
	public void ResetPosition()
	{
		if (!mStarted) return;
		transform.localPosition = mStartPos;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) { Vector4 c = p.clipRange; p.clipRange = new Vector4(mStartClip.x, mStartClip.y, c.z, c.w); }
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value { get { return mValue; } set { mValue = Math.Clamp(value, 0f, 1f); } }
}

public class UIToggle : MonoBehaviour
{
	[SerializeField] bool mIsActive;

	public bool value { get { return mIsActive; } set { mIsActive = value; } }
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIButtonColor : MonoBehaviour
{
	[SerializeField] Color mColor = new Color(1f, 1f, 1f, 1f);

	// The colour the button returns to when not hovered or pressed.
	public Color defaultColor { get { return mColor; } set { mColor = value; } }
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	// Shows the normal sprite, or the disabled one when the button's collider is off.
	void OnEnable()
	{
		if (target == null || normalSprite == null) return;
		Collider c = collider;
		target.spriteName = (c == null || c.enabled) ? normalSprite : disabledSprite;
		target.MakePixelPerfect();
	}
}

public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	// Set up as a list's open/close button (OnClick, Toggle, EnableThenPlay, DisableAfterReverse); no tween
	// classes exist in this stand-in, so each play ends at once, showing or hiding the target.
	void OnClick() { Play(true); }
	public void Play(bool forward) { if (tweenTarget != null) NGUITools.SetActive(tweenTarget, !tweenTarget.activeSelf); }
}
