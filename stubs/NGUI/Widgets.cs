// Stand-in for NGUI's widgets (Tasharen's NGUI UI kit): UIWidget, UILabel, UISprite, UIAtlas, the panel,
// UILocalize, UIInput and UIToggle. They keep their values (size, colour, text, sprite); nothing is drawn.
// A UILabel's text is what the screen shows.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A rectangle of UI with a size in pixels and a colour.</summary>
public class UIWidget : MonoBehaviour
{
	/// <summary>Which side follows the other when the size changes (Free: none, the ratio is re-measured).</summary>
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
	public float aspectRatio = 1f;

	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected Color mColor = Color.white;

	/// <summary>Ignored while the height leads (BasedOnHeight), as in NGUI.</summary>
	public int width
	{
		get { return mWidth; }
		set { if (mWidth != value && keepAspectRatio != AspectRatioSource.BasedOnHeight) SetDimensions(value, mHeight); }
	}

	/// <summary>Ignored while the width leads (BasedOnWidth), as in NGUI.</summary>
	public int height
	{
		get { return mHeight; }
		set { if (mHeight != value && keepAspectRatio != AspectRatioSource.BasedOnWidth) SetDimensions(mWidth, value); }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = Mathf.Max(w, 2);
		mHeight = Mathf.Max(h, 2);
		if (keepAspectRatio == AspectRatioSource.Free) aspectRatio = mWidth / (float)mHeight;
		else if (keepAspectRatio == AspectRatioSource.BasedOnWidth) mHeight = Mathf.RoundToInt(mWidth / aspectRatio);
		else mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
	}

	public virtual Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; color = c; }
	}

	/// <summary>Sets the widget to its content's natural size; the base widget only has its position rounded.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}

	/// <summary>Anchors the widget to the target, offsets all zero: it takes the target's place (and size, if a widget).</summary>
	public void SetAnchor(Transform t)
	{
		if (t == null) return;
		transform.position = t.position;
		UIWidget w = t.GetComponent<UIWidget>();
		if (w != null) SetDimensions(w.width, w.height);
	}
}

/// <summary>A text widget. text is what the player reads.</summary>
public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

/// <summary>One sprite of an atlas, with its size in pixels.</summary>
public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}

/// <summary>A texture holding many sprites. NGUI keeps one on a prefab of its own; here it is an art asset
/// like a texture (a blank placeholder lists no sprites).</summary>
public class UIAtlas : Object
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

/// <summary>A widget showing one sprite of an atlas; fillAmount is how much of a filled sprite shows.</summary>
public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>Takes the sprite's own size from the atlas (kept when the atlas does not list the sprite).</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sp != null) SetDimensions(sp.width, sp.height);
	}
}

/// <summary>NGUI's UIPanel: holds widgets, clips them to a region moved by clipOffset.</summary>
public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
}

/// <summary>Puts the text found under key on the label beside it. No localisation table here, so the
/// text is the key itself (what NGUI's Localization.Get returns for a key it does not know).</summary>
public class UILocalize : MonoBehaviour
{
	[SerializeField] string mKey;

	public string key
	{
		get { return mKey; }
		set { mKey = value; OnLocalize(); }
	}

	void OnEnable() { if (!string.IsNullOrEmpty(mKey)) OnLocalize(); }

	void OnLocalize()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null) label.text = mKey;
	}
}

/// <summary>A text field: value is the text typed in.</summary>
public class UIInput : MonoBehaviour
{
	public string value = "";
}

/// <summary>A check box: value is whether it is checked.</summary>
public class UIToggle : MonoBehaviour
{
	public bool value;
}
