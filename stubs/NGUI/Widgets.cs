// Stands in for NGUI's rectangles: UIRect with its anchors, UIWidget, UILabel, UISprite, UITexture, UIPanel, NGUIText.
using UnityEngine;

/// <summary>Common base of widgets and panels. Nothing is laid out, so anchors take what is set and do nothing.</summary>
public abstract class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public int absolute;

		public void Set(float relative, float absolute) { }
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }

	public void SetAnchor(GameObject go) { }

	public void SetAnchor(Transform t) { }

	public void SetAnchor(GameObject go, int left, int bottom, int right, int top) { }

	public void ResetAnchors() { }

	public void UpdateAnchors() { }

	/// <summary>NGUI updates anchors here; public, as callers force it.</summary>
	public void Update() { }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top }

	public Color color = Color.white;
	public override float alpha { get { return color.a; } set { color.a = value; } }
	public int depth;
	public int width = 100;
	public int height = 100;

	/// <summary>Left, bottom, right and top edges in local coordinates, around the centre.</summary>
	public Vector4 drawingDimensions { get { return new Vector4(-0.5f * width, -0.5f * height, 0.5f * width, 0.5f * height); } }

	/// <summary>NGUI finds the panel that draws this widget here; nothing is drawn.</summary>
	public void CreatePanel() { }
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize;
	public NGUIText.Alignment alignment;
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
	public enum Alignment { Left, Right }
}
