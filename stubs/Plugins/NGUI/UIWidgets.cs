// Stand-in for NGUI 3.0.x widgets (UIWidget, UISprite, UILabel, UITexture, UIAtlas): they keep what the code sets; no rendering.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField] int mWidth = 100;
	[SerializeField] int mHeight = 100;
	[SerializeField] int mDepth;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { Color c = mColor; c.a = value; mColor = c; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	// Snaps the position to whole pixels; subclasses also size the widget to its image.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}
}

public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		foreach (UISpriteData s in spriteList)
			if (s.name == name) return s;
		return null;
	}
}

public class UISprite : UIWidget
{
	[HideInInspector] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
		if (sp != null) { width = sp.width; height = sp.height; }
	}
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UITexture : UIWidget
{
	[SerializeField] Material mMat;
	[HideInInspector] [SerializeField] Texture mTexture;

	public Material material { get { return mMat; } set { mMat = value; } }
	public Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
		set { mTexture = value; }
	}
	// Without a material of its own, NGUI draws the texture through a material it made for it.
	public bool hasDynamicMaterial { get { return mMat == null && mTexture != null; } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null) { width = tex.width; height = tex.height; }
	}
}
