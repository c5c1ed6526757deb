// Stand-in for NGUI's controls (Tasharen's NGUI UI kit): UIButton,
// UIProgressBar / UISlider / UIScrollBar, UIScrollView, UIGrid, and NGUITools.AddChild.
// A click on a button is its OnClick (the message NGUI's UICamera sends), which runs onClick.
using System.Collections.Generic;
using UnityEngine;

/// <summary>NGUI's UIButton: a clickable widget whose onClick delegates run on a click while it is enabled.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] string mNormalSprite;

	/// <summary>The sprite shown in the normal state; setting it shows it on the button's sprite.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	public void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

/// <summary>NGUI's UIProgressBar: a 0..1 value; a change runs onChange.</summary>
public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

/// <summary>NGUI's UISlider: a progress bar the player can drag.</summary>
public class UISlider : UIProgressBar { }

/// <summary>NGUI's UIScrollBar: a slider whose value is a scroll view's position.</summary>
public class UIScrollBar : UISlider { }

/// <summary>A scrolling region; verticalScrollBar shows (and sets) how far down it is.</summary>
public class UIScrollView : MonoBehaviour
{
	public UIProgressBar verticalScrollBar;
}

/// <summary>Lays its children out in rows of cells of cellWidth x cellHeight, maxPerLine to a row (0: one row),
/// on Start and whenever repositionNow is set (or the grid is enabled again).</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine = 0;
	/// <summary>Inactive children take no cell.</summary>
	public bool hideInactive = true;

	public bool repositionNow { set { if (value) enabled = true; } }

	void Start() { Reposition(); }

	void Update()
	{
		Reposition();
		enabled = false;
	}

	public void Reposition()
	{
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (hideInactive && !t.gameObject.activeSelf) continue;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public static class NGUITools
{
	/// <summary>Instantiates the prefab as a child of parent, at its origin, unrotated, scale one, on its layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}
}
