// Stands in for NGUI's rectangles: UIRect with its anchors, UIWidget, UILabel, UISprite, UITexture, UIPanel, NGUIText.
using UnityEngine;

/// <summary>Common base of widgets and panels. Anchors only keep their values: nothing is laid out.</summary>
public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }

		/// <summary>NGUI keeps whole pixels, so the offset is rounded.</summary>
		public void Set(float relative, float absolute)
		{
			this.relative = relative;
			this.absolute = Mathf.FloorToInt(absolute + 0.5f);
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }

	/// <summary>Fills the target's whole rectangle.</summary>
	public void SetAnchor(Transform t)
	{
		anchor(leftAnchor, t, 0f, 0);
		anchor(rightAnchor, t, 1f, 0);
		anchor(bottomAnchor, t, 0f, 0);
		anchor(topAnchor, t, 1f, 0);
	}

	/// <summary>The target's rectangle with the edges moved in by the given pixels.</summary>
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		Transform t = go != null ? go.transform : null;
		anchor(leftAnchor, t, 0f, left);
		anchor(rightAnchor, t, 1f, right);
		anchor(bottomAnchor, t, 0f, bottom);
		anchor(topAnchor, t, 1f, top);
	}

	static void anchor(AnchorPoint p, Transform t, float relative, int absolute)
	{
		p.target = t;
		p.relative = relative;
		p.absolute = absolute;
	}

	public void ResetAnchors() { }

	public void UpdateAnchors() { }

	/// <summary>NGUI updates anchors here; public, as callers force it.</summary>
	public void Update() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	Color mColor = Color.white;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public int depth;
	public int width = 100;
	public int height = 100;
	public Pivot pivot = Pivot.Center;
	public UIPanel panel { get; private set; }

	/// <summary>Left, bottom, right and top edges in local coordinates, from the size and pivot.</summary>
	public Vector4 drawingDimensions
	{
		get
		{
			int p = (int)pivot;
			float x0 = -(p % 3) * 0.5f * width;
			float y0 = -(1f - p / 3 * 0.5f) * height;
			return new Vector4(x0, y0, x0 + width, y0 + height);
		}
	}

	/// <summary>Finds the panel that draws this widget: the nearest one here or above.</summary>
	public UIPanel CreatePanel()
	{
		if (panel == null) panel = NGUITools.FindInParents<UIPanel>(gameObject);
		return panel;
	}
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize = 16;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
}

/// <summary>Draws its widgets; its alpha multiplies theirs.</summary>
public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public static class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}
