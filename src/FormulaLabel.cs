/*
 * Lays out a math formula as a row of NGUI widgets built from a list of tokens. SetTokens removes
 * the previous pieces and derives sizes from fontSize. ProcessTokens then walks the tokens,
 * gathering plain text in a StringBuilder and flushing it as a label whenever a structural token
 * arrives. Structural tokens add parenthesis and root sprites, root bars, or fraction objects with
 * Top and Bottom rows. Each new piece anchors its left edge to the right edge of the piece before
 * it, so the order of the objects list is the horizontal order. Fraction line widths and row
 * centring are set later by CheckFractions, which SetTokens does not call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class FormulaLabel : MonoBehaviour {

	/// <summary>
	/// SetFont sends OPENSANS_REGULAR to the regular prefab and every other value, DEFAULT
	/// included, to the light one; MAX_FONTTYPES counts the three values before it.
	/// </summary>
	public enum FontType:int			
	{
		DEFAULT = 0,
		OPENSANS_LIGHT,
		OPENSANS_REGULAR,
		MAX_FONTTYPES
	}
	/// <summary>
	/// Multiplies fontSize into the static height that every size in RecalculateSizes derives from;
	/// fontSize 20 gives a height of about 26.66.
	/// </summary>
	private const float heightRatio = 1.333f;
	/// <summary>
	/// Scales height into the width of the big root sign, about 18.66 for fontSize 20.
	/// </summary>
	private const float fontRatio = 0.7f;
	private const float offsetSubscript = 0.2f;	// % of a lowercase text height


	/// <summary>
	/// SetTokens assigns the caller's list here without copying it, and ProcessTokens reads it from
	/// here.
	/// </summary>
	[HideInInspector]
	public List<string> tokens;
	/// <summary>
	/// Absolute offset for the panel's top anchor, applied at relative 1 in SetTokens.
	/// </summary>
	public float	topAnchorOffset;
	/// <summary>
	/// Top-level pieces in left-to-right order; each new piece anchors to the one before it, and
	/// SetTokens anchors the panel to the last one. Pieces inside a fraction go to
	/// objectsFractionTop or objectsFractionBottom instead, and root bars go in neither list.
	/// </summary>
	[HideInInspector]
	public List<GameObject> objects = new List<GameObject>();
	public Color32 color;
	public FontType fontType;
	
	/// <summary>
	/// Fraction objects in the order their "{" tokens were read; an entry joins objects only when
	/// its "}" arrives.
	/// </summary>
	private List<GameObject> fractions;
	/// <summary>
	/// Indices into objects where DumpFraction placed each fraction, so entry i matches
	/// fractions[i] as long as every "{" is closed by "}".
	/// </summary>
	private List<int>		 fractionPositions;
	/// <summary>
	/// Pieces of the top row of the fraction being built; NewFraction replaces both row lists, so
	/// they only ever hold the current fraction.
	/// </summary>
	[HideInInspector]
	public List<GameObject> objectsFractionTop;
	[HideInInspector]
	public List<GameObject> objectsFractionBottom;
	
	/// <summary>
	/// Bar opened by the last "&lt;", waiting for FinishRootBar to fix its right edge; a second
	/// "&lt;" before a "&gt;" replaces it.
	/// </summary>
	private GameObject rootBar;
	private float parenthesisHeight;
	private float rootBarHeight;
	private float offsetRoot;
	private float rootHeight;
	private float offsetBigRoot;
	private float bigRootHeight;

	// Editable by the user in the Inspector
	public int fontSize = 20;
	/// <summary>
	/// Static, so shared by every FormulaLabel; each SetTokens rewrites it in RecalculateSizes
	/// before laying out, so a layout uses its own fontSize.
	/// </summary>
	private static float height = 10f;
	private string currentPrefabName = "FormulaLabel"; 
	private string prefabRegular = "FormulaLabelRegular"; 
	private string prefabLight = "FormulaLabelLight"; 
	/// <summary>
	/// RecalculateSizes leaves this alone, so parenthesis width grows only by height/15: fontSize
	/// 20 gives 14 + 1.78, about 15.78.
	/// </summary>
	private float parenthesisWidth = 14;
	private float rootWidth = 20;
	private float bigRootWidth = 30;

	// Not editable (based on other settings)
	private float offsetScript = 6f;

	/// <summary>
	/// Gives tokens a non-null empty list before any SetTokens call.
	/// </summary>
	void Awake() {
		tokens = new List<string>();
	}

	/// <summary>
	/// Color is read as each piece is created, so a change shows only after the next SetTokens.
	/// </summary>
	public void SetColor(Color32 to) {
		color = to;
	}


	/// <summary>
	/// Only changes which prefab later labels load; labels already built keep their font.
	/// </summary>
	public void SetFont(FontType to) {
		fontType = to;

		switch (fontType) {
			case FontType.OPENSANS_LIGHT:
				currentPrefabName = prefabLight;
			break;
			case FontType.OPENSANS_REGULAR:
				currentPrefabName = prefabRegular;
			break;
			default:
				currentPrefabName = prefabLight;
			break;	
		}

	}

	/// <summary>
	/// Rebuilds the layout from a new token list, dropping the pieces of the previous one. The
	/// prefab name is re-derived from fontType and the sizes from fontSize before any token is laid
	/// out, because every Add* call reads them. The list must produce at least one object, since
	/// the panel anchors to the last one.
	/// </summary>
	public void SetTokens(List<string> to) {
		// Destroy defers removal to the end of the frame, while the Clear below empties the list
		// at once so the new layout chains from nothing. Fractions were put into objects by
		// DumpFraction, so their rows go with them as children.
		foreach (GameObject old in objects) {
			Destroy(old);
		}
		objects.Clear();
		// Dropping both lists keeps CheckFractions from reaching fractions of the old token list.
		fractions = null;
		fractionPositions = null;
		SetFont (fontType);
		RecalculateSizes();
		tokens = to;
		ProcessTokens();

		// The panel's right edge goes to 90% across the last piece and its bottom to 10% up it, so
		// the panel grows with the formula; the top anchor keeps its target and only its offset
		// changes.
		UIPanel p = GetComponent<UIPanel>();
		
		// Set anchor point
		p.rightAnchor.target = objects [objects.Count-1].transform;
		p.rightAnchor.Set (0.9f, 0f);
		p.bottomAnchor.target = objects [objects.Count-1].transform;
		p.bottomAnchor.Set (0.1f, 0f);  
		p.topAnchor.Set (1f, topAnchorOffset);
		p.ResetAnchors();

	}

	/// <summary>
	/// Needs the rows to hold widgets that can be measured; it returns at once when no fraction was
	/// built.
	/// </summary>
	public void CheckFractions() {

		if (fractions == null)
			return;

		int i = 0;
		for (i=0; i<fractions.Count; i++) {
			// Fraction object
			GameObject fraction = objects[fractionPositions[i]];
			// FractionTop
			UIPanel ftop = fraction.transform.FindChildByName("Top").GetComponent<UIPanel>();
			// Relative widget bounds give the row's size in the fraction's local space; extents
			// are half sizes, hence the doubling.
			Bounds boundsTop = NGUIMath.CalculateRelativeWidgetBounds(ftop.gameObject.transform);
			float widthTop = boundsTop.extents.x*2;

			// FractionBottom
			UIPanel fbottom = fraction.transform.FindChildByName("Bottom").GetComponent<UIPanel>();
			Bounds boundsBottom = NGUIMath.CalculateRelativeWidgetBounds(fbottom.gameObject.transform);
			float widthBottom = boundsBottom.extents.x*2;
			
			// FractionLine
			bool bigTop = false;
			float size = 0;
			
			// When the top row is wider, the line takes the top's width and the bottom row is the
			// one centred (and the reverse).
			if (widthTop > widthBottom) {
				bigTop = true;
				size = widthTop;
			} else {
				size = widthBottom;
			}

			// The line's right edge is placed size units right of the fraction's left edge, so the
			// line is as long as the wider row.
			UITexture fline = fraction.transform.FindChildByName("Line").GetComponent<UITexture>();
			fline.rightAnchor.target = fraction.transform;
			fline.rightAnchor.Set (0, size);
			fline.ResetAnchors();

			// Both rows first stretch across the full line; the narrower one is then pulled back
			// to its own width around the line's centre. Example: a top row 40 wide and a bottom
			// row 20 wide give a 40-unit line and a bottom row from centre-10 to centre+10. Equal
			// widths take the else branch, which recentres the top row at its own width, so
			// nothing moves.
			ftop.leftAnchor.target = fline.transform;
			ftop.rightAnchor.target = fline.transform;
			fbottom.leftAnchor.target = fline.transform;
			fbottom.rightAnchor.target = fline.transform;

			ftop.leftAnchor.Set (0, 0);
			ftop.rightAnchor.Set (1,0);
			fbottom.leftAnchor.Set (0, 0);
			fbottom.rightAnchor.Set (1,0);

			if (bigTop) {
				fbottom.leftAnchor.Set (0.5f, -widthBottom/2);
				fbottom.rightAnchor.Set (0.5f, widthBottom/2);
			} else {
				ftop.leftAnchor.Set (0.5f, -widthTop/2);
				ftop.rightAnchor.Set (0.5f, widthTop/2);
			}
			ftop.ResetAnchors();
			fbottom.ResetAnchors();
			UIPanel fw = fraction.GetComponent<UIPanel>();

			// A fraction after another piece starts 5 units right of it; one at index 0 starts 5
			// units in from this object's left edge. In both cases the right edge follows the line
			// plus 5.
			if (fractionPositions[i] > 0) {
				fw.leftAnchor.target = objects [fractionPositions [i] - 1].transform;
				fw.leftAnchor.Set (1f, 5f);
				fw.rightAnchor.target = fline.transform;
				fw.rightAnchor.Set (1f, 5f);
			
			} else {
			
				fw.leftAnchor.target = this.transform;
				fw.leftAnchor.Set (0f, 5f);
				fw.rightAnchor.target = fline.transform;
				fw.rightAnchor.Set (1f, 5f);
				
			}
			fw.ResetAnchors();
		}
	}

	/// <summary>
	/// Every size here scales with height; for fontSize 20 this gives height 26.66, parentheses
	/// 66.65 tall, root and bar 26.66 tall, big root 53.32 tall and 18.66 wide, root 10.66 wide,
	/// and a script offset of 4.44.
	/// </summary>
	private void RecalculateSizes() {
		height = fontSize * heightRatio;
				
		// Standard (non-editable)
		parenthesisHeight = height*2 + height/2;
		rootHeight = height;
		rootBarHeight = height;
		bigRootHeight = height*2;
		rootWidth = height*0.4f;
		bigRootWidth = height*fontRatio;
		offsetScript = height/6;
	}

	/// <summary>
	/// Fraction rows take a separate path; otherwise a label is made from the current prefab and
	/// chained to the previous piece in objects.
	/// </summary>
	void AddLabel(string text, bool isSuper, bool isSub, bool isFractionTop, bool isFractionBottom) {
		if (isFractionTop || isFractionBottom) {
			AddLabelToFraction(text, isSuper, isSub, isFractionTop, isFractionBottom);
		} else {
		
			GameObject formulaUILabel;
			formulaUILabel = Resources.Load<GameObject>(currentPrefabName);
			
			// Create
			objects.Add(NGUITools.AddChild (this.gameObject, formulaUILabel ));
			// Set Parameters
			objects [objects.Count - 1].name = text;
			objects [objects.Count - 1].GetComponent<UILabel> ().text = text;
			// Font size is fontSize scaled by about 4/3 and truncated, so 20 gives 26.
			objects [objects.Count - 1].GetComponent<UILabel> ().fontSize = (int)(fontSize*1.3333);
			objects [objects.Count - 1].GetComponent<UILabel> ().depth = 8;
			objects [objects.Count - 1].GetComponent<UILabel> ().color = color;
			
			UILabel l = objects [objects.Count - 1].GetComponent<UILabel> ();
		
			
			
			
			// Size of the drawn text, taken as twice the distance from the pivot to the left and
			// bottom drawing edges; this equals the full width and height when the pivot is
			// centred.
			float lh = Mathf.Abs(l.drawingDimensions.y)*2;
			float lw = Mathf.Abs(l.drawingDimensions.x)*2;
			
			// Set anchors
			if (isSuper) {
				// Horizontal anchor
				if (objects.Count > 1) {
					// A count above 1 means an earlier piece exists, and its right edge becomes
					// this label's left edge, with the right edge lw further on; the first piece
					// starts at this object's left edge.
					l.SetAnchor(objects [objects.Count-2]);
					l.leftAnchor.Set (1f, 0f);
					l.rightAnchor.Set (1f, lw);
				} else {
					l.SetAnchor(this.gameObject);
					l.leftAnchor.Set (0f, 0f);
					l.rightAnchor.Set (0f, lw);
				}
				// A superscript spans from offsetScript below the panel's vertical middle to half
				// a line height above it, so it sits raised. Example: fontSize 20 with lh 30
				// places it from -4.44 to +15 around the middle.
				l.topAnchor.target = this.gameObject.transform;
				l.topAnchor.Set (0.5f, lh / 2);
				l.bottomAnchor.target = this.gameObject.transform;
				l.bottomAnchor.Set (0.5f, -offsetScript);
			
			} else if (isSub) {
			// Horizontal anchor
				if (objects.Count > 1) {
					l.SetAnchor(objects [objects.Count-2]);
					l.leftAnchor.Set (1f, 0f);
					l.rightAnchor.Set (1f, lw);
				} else {
					l.SetAnchor(this.gameObject);
					l.leftAnchor.Set (0f, 0f);
					l.rightAnchor.Set (0f, lw);
				}
				// Mirror of the superscript case: from offsetScript above the middle down to half
				// a line height below it.
				l.topAnchor.target = this.gameObject.transform;
				l.topAnchor.Set (0.5f, offsetScript);
				l.bottomAnchor.target = this.gameObject.transform;
				l.bottomAnchor.Set (0.5f, -lh / 2);
			} else {
				// SetAnchor points all four edges at the previous piece, so top and bottom are
				// retargeted to the panel to keep every label centred on the same middle line
				// rather than on its neighbour.
				if (objects.Count > 1) {
					l.SetAnchor(objects [objects.Count-2]);
					l.leftAnchor.Set (1f, 0f);
					l.rightAnchor.Set (1f, lw);
					l.bottomAnchor.target = this.gameObject.transform;
					l.bottomAnchor.Set (0.5f, -lh / 2);
					l.topAnchor.target = this.gameObject.transform;
					l.topAnchor.Set (0.5f, lh / 2);
				} else {
					l.SetAnchor(this.gameObject);
					l.leftAnchor.Set (0f, 0f);
					l.rightAnchor.Set (0f, lw);
					l.bottomAnchor.Set (0.5f, -lh / 2);
					l.topAnchor.Set (0.5f, lh / 2);
				}
			}
			// Applies the new anchor targets and offsets to the widget.
			l.ResetAnchors ();
			
			
		}

	}
	
	/// <summary>
	/// Both row lists restart for each fraction, while fractions keeps every one. The fraction
	/// prefab becomes a child of this object but is not in objects until DumpFraction.
	/// </summary>
	void NewFraction() {
		objectsFractionBottom = new List<GameObject>();
		objectsFractionTop = new List<GameObject>();
		if (fractions == null)
			fractions = new List<GameObject>();
		fractions.Add(NGUITools.AddChild(this.gameObject, Resources.Load<GameObject>("FormulaFraction")));
	}
	
	/// <summary>
	/// Runs on "}": it moves the current fraction into objects and records its index for
	/// CheckFractions. Horizontal anchors are left to CheckFractions, so only the vertical span is
	/// set here.
	/// </summary>
	void DumpFraction() {
		
		objects.Add(fractions[fractions.Count-1]);
		objects [objects.Count - 1].name = "Fraction";
		
		UIPanel u = objects[objects.Count-1].GetComponent<UIPanel> ();
		if (fractionPositions == null)
			fractionPositions = new List<int>();
		
		fractionPositions.Add (objects.Count - 1);
		
		
		// The fraction spans two text heights centred on the panel's middle, which is ±26.66 for
		// fontSize 20.
		float mostHeight = height*2;
		
		// Set Anchors
			u.bottomAnchor.target = this.gameObject.transform;
			u.bottomAnchor.Set (0.5f, -mostHeight / 2);
			u.topAnchor.target = this.gameObject.transform;
			u.topAnchor.Set (0.5f, mostHeight / 2);
			u.ResetAnchors ();
	
	}
	
	/// <summary>
	/// Builds a label the same way AddLabel does, but parents it to the current fraction's Top or
	/// Bottom row and chains it within that row. isFractionTop picks the row; anything else goes to
	/// Bottom.
	/// </summary>
	void AddLabelToFraction(string text, bool isSuper, bool isSub, bool isFractionTop, bool isFractionBottom) {
		
		GameObject formulaUILabel;
		formulaUILabel = Resources.Load<GameObject>(currentPrefabName);
		UILabel l ;
		Transform fractionGrid;
		if (isFractionTop) {
			
			GameObject fractionTop = fractions[fractions.Count-1].transform.FindChildByName("Top").gameObject;
			GameObject label = NGUITools.AddChild(fractionTop, formulaUILabel);
			
			objectsFractionTop.Add(label);
			
			objectsFractionTop[objectsFractionTop.Count-1].name = text;
			objectsFractionTop [objectsFractionTop.Count - 1].GetComponent<UILabel> ().text = text;
			objectsFractionTop [objectsFractionTop.Count - 1].GetComponent<UILabel> ().fontSize = (int)(fontSize*1.3333);
			objectsFractionTop [objectsFractionTop.Count - 1].GetComponent<UILabel> ().depth = 8;
			objectsFractionTop [objectsFractionTop.Count - 1].GetComponent<UILabel> ().color = color;
			
			l = objectsFractionTop [objectsFractionTop.Count - 1].GetComponent<UILabel> ();
		} else { //bottom
			GameObject fractionBottom = fractions[fractions.Count-1].transform.FindChildByName("Bottom").gameObject;
			GameObject label = NGUITools.AddChild(fractionBottom, formulaUILabel);
			
			objectsFractionBottom.Add(label);
			
			
			objectsFractionBottom[objectsFractionBottom.Count-1].name = text;
			objectsFractionBottom [objectsFractionBottom.Count - 1].GetComponent<UILabel> ().text = text;
			objectsFractionBottom [objectsFractionBottom.Count - 1].GetComponent<UILabel> ().fontSize = (int)(fontSize*1.3333);
			objectsFractionBottom [objectsFractionBottom.Count - 1].GetComponent<UILabel> ().depth = 8;
			objectsFractionBottom [objectsFractionBottom.Count - 1].GetComponent<UILabel> ().color = color;
			
			l = objectsFractionBottom [objectsFractionBottom.Count - 1].GetComponent<UILabel> ();
		}
		
		// The fraction line takes the current color each time a row label is added.
		fractions[fractions.Count-1].transform.FindChildByName("Line").GetComponent<UITexture>().color = color;
		

		
		
		// Only the width is measured, because vertical placement comes from the row's own edges.
		float lw = Mathf.Abs(l.drawingDimensions.x)*2;
		
		// Both rows follow the same rules. Normal text fills the row. A superscript runs from the
		// row top to offsetScript below its middle. A subscript runs from offsetScript above the
		// middle down to the row bottom.
		if (isFractionTop) {
			fractionGrid = fractions[fractions.Count-1].transform.FindChildByName("Top");
			// Horizontal anchor
			if (objectsFractionTop.Count > 1) {
				l.SetAnchor(objectsFractionTop [objectsFractionTop.Count - 2]);
				l.leftAnchor.Set (1f, 0f);
				l.rightAnchor.Set (1f, lw);
			} else {
				l.SetAnchor(fractionGrid);
				l.leftAnchor.Set (0f, 0f);
				l.rightAnchor.Set (0f, lw);
			}
			
			
			// Vertical anchor
			if (isSuper) {
				l.topAnchor.target = fractionGrid;
				l.topAnchor.Set (1f, 0f);
				l.bottomAnchor.target = fractionGrid;
				l.bottomAnchor.Set (0.5f, -offsetScript);
			} else if (isSub) {
				l.topAnchor.target = fractionGrid;
				l.topAnchor.Set (0.5f, offsetScript);
				l.bottomAnchor.target = fractionGrid;
				l.bottomAnchor.Set (0, 0);
			} else {
				l.bottomAnchor.target = fractionGrid;
				l.topAnchor.target = fractionGrid;
				l.bottomAnchor.Set (0, 0);
				l.topAnchor.Set (1f, 0f);
			}
		} else if (isFractionBottom) {
			fractionGrid = fractions[fractions.Count-1].transform.FindChildByName("Bottom");
			
			// Horizontal anchor
			if (objectsFractionBottom.Count > 1) {
				l.SetAnchor(objectsFractionBottom [objectsFractionBottom.Count - 2]);
				l.leftAnchor.Set (1f, 0f);
				l.rightAnchor.Set (1f, lw);
			} else {
				l.SetAnchor(fractionGrid);
				l.leftAnchor.Set (0f, 0f);
				l.rightAnchor.Set (0f, lw);
			}
			
			// Vertical anchor
			if (isSuper) {
				l.topAnchor.target = fractionGrid;
				l.topAnchor.Set (1f, 0f);
				l.bottomAnchor.target = fractionGrid;
				l.bottomAnchor.Set (0.5f, -offsetScript);
			} else if (isSub) {
				l.topAnchor.target = fractionGrid;
				l.topAnchor.Set (0.5f, offsetScript);
				l.bottomAnchor.target = fractionGrid;
				l.bottomAnchor.Set (0, 0);
			} else {
				l.bottomAnchor.target = fractionGrid;
				l.topAnchor.target = fractionGrid;
				l.bottomAnchor.Set (0, -0);
				l.topAnchor.Set (1f, 0f);
			}
		}
			
		l.ResetAnchors ();
		
	}
	
	/// <summary>
	/// Adds a "(" sprite 2.5 text heights tall, centred on the panel's middle and chained after the
	/// previous piece. It is used for "[" tokens, while "(" tokens become text.
	/// </summary>
	void AddOpenParenthesis() {
		GameObject spriteParenthesis = Resources.Load<GameObject>("FormulaOpenParenthesis");
		
		objects.Add(NGUITools.AddChild(this.gameObject, spriteParenthesis));
		objects [objects.Count - 1].name = "(" ;
		objects [objects.Count - 1].GetComponent<UISprite>().spriteName = "formula_openparenthesis";
		objects [objects.Count - 1].GetComponent<UISprite>().depth = 8;
		objects [objects.Count - 1].GetComponent<UISprite>().color = color;
		
		UISprite s = objects[objects.Count-1].GetComponent<UISprite> ();
		
		float sh = parenthesisHeight;
		float sw = parenthesisWidth + height/15;

		// Set Anchors
		if (objects.Count > 1) {
			s.SetAnchor(objects [objects.Count-2]);
			s.leftAnchor.Set (1f, 0f);
			s.rightAnchor.Set (1f, sw);
		} else {
			s.SetAnchor(this.gameObject);
			s.leftAnchor.Set (0f, 0f);
			s.rightAnchor.Set (0f, sw);
		}
		s.bottomAnchor.target = this.gameObject.transform;
		s.bottomAnchor.Set (0.5f, -sh / 2);
		s.topAnchor.target = this.gameObject.transform;
		s.topAnchor.Set (0.5f, sh / 2);
		s.ResetAnchors ();
	}
	
	/// <summary>
	/// Mirror of AddOpenParenthesis, used for "]" tokens.
	/// </summary>
	void AddCloseParenthesis() {
		GameObject spriteParenthesis = Resources.Load<GameObject>("FormulaCloseParenthesis");
		
		objects.Add(NGUITools.AddChild(this.gameObject, spriteParenthesis));
		objects [objects.Count - 1].name = ")" ;
		objects [objects.Count - 1].GetComponent<UISprite>().spriteName = "formula_closeparenthesis";
		objects [objects.Count - 1].GetComponent<UISprite>().depth = 8;
		objects [objects.Count - 1].GetComponent<UISprite>().color = color;
		UISprite s = objects[objects.Count-1].GetComponent<UISprite> ();
		
		float sh = parenthesisHeight;
		float sw = parenthesisWidth + height/15;

		// Set Anchors
		if (objects.Count > 1) {
			s.SetAnchor(objects [objects.Count-2]);
			s.leftAnchor.Set (1f, 0f);
			s.rightAnchor.Set (1f, sw);
		} else {
			s.SetAnchor(this.gameObject);
			s.leftAnchor.Set (0f, 0f);
			s.rightAnchor.Set (0f, sw);
		}
		s.bottomAnchor.target = this.gameObject.transform;
		s.bottomAnchor.Set (0.5f, -sh / 2);
		s.topAnchor.target = this.gameObject.transform;
		s.topAnchor.Set (0.5f, sh / 2);
		s.ResetAnchors ();
		
	}

	/// <summary>
	/// Root sign one text height tall and 0.4 heights wide, chained after the previous piece; a
	/// following "&lt;" starts its bar from this sign.
	/// </summary>
	void AddRoot() {
		GameObject spriteRoot = Resources.Load<GameObject>("FormulaRoot");
		
		objects.Add(NGUITools.AddChild(this.gameObject, spriteRoot));
		objects [objects.Count - 1].name = "Root" ;
		objects [objects.Count - 1].GetComponent<UISprite>().depth = 8;
		objects [objects.Count - 1].GetComponent<UISprite>().color = color;
		UISprite s = objects[objects.Count-1].GetComponent<UISprite> ();
		
		float sh = rootHeight;
		float sw = rootWidth;
		
		// Set anchors
		if (objects.Count > 1) {
			s.SetAnchor(objects [objects.Count-2]);
			s.leftAnchor.Set (1f, 0f);
			s.rightAnchor.Set (1f, sw);
		} else {
			s.SetAnchor(this.gameObject);
			s.leftAnchor.Set (0f, 0f);
			s.rightAnchor.Set (0f, sw);
		}
		s.bottomAnchor.target = this.gameObject.transform;
		s.bottomAnchor.Set (0.5f + offsetRoot, -sh / 2);
		s.topAnchor.target = this.gameObject.transform;
		s.topAnchor.Set (0.5f + offsetRoot, sh / 2);
		s.ResetAnchors ();
		
	}
	
	/// <summary>
	/// Uses the same sprite as AddRoot at twice the height and fontRatio heights wide. It always
	/// joins the top-level objects, whatever the fraction state.
	/// </summary>
	void AddBigRoot() {
		GameObject spriteRoot = Resources.Load<GameObject>("FormulaRoot");
		
		objects.Add(NGUITools.AddChild(this.gameObject, spriteRoot));
		objects [objects.Count - 1].name = "Big Root" ;
		objects [objects.Count - 1].GetComponent<UISprite>().depth = 8;
		objects [objects.Count - 1].GetComponent<UISprite>().color = color;
		UISprite s = objects[objects.Count-1].GetComponent<UISprite> ();
		
		float sh = bigRootHeight;
		float sw = bigRootWidth;
		// Set anchors
		if (objects.Count > 1) {
			s.SetAnchor(objects [objects.Count-2]);
			s.leftAnchor.Set (1f, 0f);
			s.rightAnchor.Set (1f, sw);
		} else {
			s.SetAnchor(this.gameObject);
			s.leftAnchor.Set (0f, 0f);
			s.rightAnchor.Set (0f, sw);
		}
		s.bottomAnchor.target = this.gameObject.transform;
		s.bottomAnchor.Set (0.5f + offsetBigRoot, -sh / 2);
		s.topAnchor.target = this.gameObject.transform;
		s.topAnchor.Set (0.5f + offsetBigRoot, sh / 2);
		s.ResetAnchors ();
		
	}
	
	/// <summary>
	/// Places a root sign inside the current fraction row. In the top row it spans from 10% up to
	/// the top of its neighbour, or of the row when it comes first. In the bottom row it spans from
	/// the bottom to 90% up. These spans match the bar heights set in BeginRootBar.
	/// </summary>
	void AddRootToFraction(bool isFractionTop, bool isFractionBottom) {
		GameObject spriteRoot = Resources.Load<GameObject>("FormulaRoot");
		Transform fractionGrid;
		UISprite s;
		if (isFractionTop) {
			
			GameObject fractionTop = fractions[fractions.Count-1].transform.FindChildByName("Top").gameObject;
			GameObject root = NGUITools.AddChild(fractionTop, spriteRoot);
			
			objectsFractionTop.Add(root);
			
			objectsFractionTop[objectsFractionTop.Count-1].name = "Root";
			objectsFractionTop [objectsFractionTop.Count - 1].GetComponent<UISprite> ().depth = 8;
			objectsFractionTop [objectsFractionTop.Count - 1].GetComponent<UISprite> ().color = color;

			s = objectsFractionTop [objectsFractionTop.Count - 1].GetComponent<UISprite> ();
			
			
		} else { //bottom
			GameObject fractionBottom = fractions[fractions.Count-1].transform.FindChildByName("Bottom").gameObject;
			GameObject root = NGUITools.AddChild(fractionBottom, spriteRoot);
			
			objectsFractionBottom.Add(root);
			
			objectsFractionBottom[objectsFractionBottom.Count-1].name = "Root";
			objectsFractionBottom [objectsFractionBottom.Count - 1].GetComponent<UISprite> ().depth = 8;
			objectsFractionBottom [objectsFractionBottom.Count - 1].GetComponent<UISprite> ().color = color;

			s = objectsFractionBottom [objectsFractionBottom.Count - 1].GetComponent<UISprite> ();
		}
		
		float sw = rootWidth;


		if (isFractionTop) {
			fractionGrid = fractions[fractions.Count-1].transform.FindChildByName("Top");
			// Horizontal anchor
			if (objectsFractionTop.Count > 1) {
				s.SetAnchor(objectsFractionTop [objectsFractionTop.Count - 2]);
				s.leftAnchor.Set (1f, 0f);
				s.rightAnchor.Set (1f, sw);
				s.bottomAnchor.target = objectsFractionTop [objectsFractionTop.Count - 2].transform;
				s.bottomAnchor.Set (0.1f, 0f);  
				s.topAnchor.target = objectsFractionTop [objectsFractionTop.Count - 2].transform;
				s.topAnchor.Set (1f, 0f);  
				s.ResetAnchors ();
			} else {
				s.SetAnchor(fractionGrid);
				s.leftAnchor.Set (0f, -1f);
				s.rightAnchor.Set (0f, sw);
				s.bottomAnchor.target = fractionGrid.transform;
				s.bottomAnchor.Set (0.1f, 0f);  
				s.topAnchor.target = fractionGrid.transform;
				s.topAnchor.Set (1f, 0f);  
				s.ResetAnchors ();
			 
			}
		} else if (isFractionBottom) {
			fractionGrid = fractions[fractions.Count-1].transform.FindChildByName("Bottom");
			
			// Horizontal anchor
			if (objectsFractionBottom.Count > 1) {
				s.SetAnchor(objectsFractionBottom [objectsFractionBottom.Count - 2]);
				s.leftAnchor.Set (1f, 0f);
				s.rightAnchor.Set (1f, sw);
				s.topAnchor.target = objectsFractionBottom [objectsFractionBottom.Count - 2].transform;
				s.topAnchor.Set (0.9f, 0f);  
				s.bottomAnchor.target = objectsFractionBottom [objectsFractionBottom.Count - 2].transform;
				s.bottomAnchor.Set (0, 0f);  
				s.ResetAnchors ();
			} else {
				s.SetAnchor(fractionGrid);
				s.leftAnchor.Set (0f, 0f);
				s.rightAnchor.Set (0f, sw);
				s.topAnchor.target = fractionGrid.transform;
				s.topAnchor.Set (0.9f, 0f);  
				s.bottomAnchor.target = fractionGrid.transform;
				s.bottomAnchor.Set (0, 0f);  
				s.ResetAnchors ();
			}
		}
		
		
		s.ResetAnchors ();
			
	}
	
	/// <summary>
	/// Starts a bar at the right edge of the last piece of the current row, 1 unit back so it
	/// overlaps the sign. The bar is parented to that row or to this object, and its right edge
	/// stays tied to that piece until FinishRootBar moves it.
	/// </summary>
	void BeginRootBar(bool isTopFraction, bool isBottomFraction, bool isBigRoot) {
		GameObject spriteRootBar = Resources.Load<GameObject>("FormulaRootBar");
		GameObject parentObject;
		if (isTopFraction) {
			parentObject = fractions[fractions.Count-1].transform.FindChildByName("Top").gameObject;
		} else if (isBottomFraction) {
			parentObject = fractions[fractions.Count-1].transform.FindChildByName("Bottom").gameObject;
		} else {
			parentObject = this.gameObject;
		}
		
		rootBar = NGUITools.AddChild(parentObject, spriteRootBar);
		rootBar.name = "RootBar" ;
		
		// isBigRoot is checked before the fraction flags, so a big bar always anchors to the
		// top-level objects list.
		if (isBigRoot)
			rootBar.name = "BigRootBar" ;
		
		UITexture s = rootBar.GetComponent<UITexture> (); 
		s.depth = 8;
		s.color = color;
		float h = rootBarHeight;
		// Set anchors
		if (isBigRoot) {
			// Twice the text height, the same span AddBigRoot gives the big sign, so bar and sign
			// share their height.
			h = height*2;
			s.SetAnchor(objects [objects.Count-1]);
			s.bottomAnchor.target = parentObject.transform;
			s.bottomAnchor.Set (0.5f + offsetBigRoot, -h/2);  
			s.topAnchor.target = parentObject.transform;
			s.topAnchor.Set (0.5f + offsetBigRoot, h/2);  
		} else if (isTopFraction) {
			s.SetAnchor(objectsFractionTop [objectsFractionTop.Count - 1]);
			s.bottomAnchor.target = parentObject.transform;
			s.bottomAnchor.Set (0.1f, 0f);  
			s.topAnchor.target = parentObject.transform;
			s.topAnchor.Set (1f, 0f); 
		} else if (isBottomFraction) {
			s.SetAnchor(objectsFractionBottom [objectsFractionBottom.Count - 1]);
			s.bottomAnchor.target = parentObject.transform;
			s.bottomAnchor.Set (0, 0f);  
			s.topAnchor.target = parentObject.transform;
			s.topAnchor.Set (0.9f, 0f); 
		} else {
			// rootBarHeight equals rootHeight, so the ordinary bar spans the same height as the
			// root sign before it.
			s.SetAnchor(objects [objects.Count - 1]);
			s.bottomAnchor.target = parentObject.transform;
			s.bottomAnchor.Set (0.5f + offsetRoot, -h / 2);  
			s.topAnchor.target = parentObject.transform;
			s.topAnchor.Set (0.5f + offsetRoot, h / 2);  
		}
		
		
		s.leftAnchor.Set (1f, -1f);
		s.ResetAnchors ();
	}
	
	/// <summary>
	/// Runs on "&gt;": the bar's right edge goes to the right edge of the last piece laid since
	/// "&lt;", so the bar covers everything in between. rootBar must come from an earlier "&lt;".
	/// </summary>
	void FinishRootBar(bool isTopFraction, bool isBottomFraction) {
		
		UITexture tex = rootBar.GetComponent<UITexture> ();
		if (isTopFraction) {
			tex.rightAnchor.target = objectsFractionTop [objectsFractionTop.Count - 1].transform;
		} else if (isBottomFraction) {
			tex.rightAnchor.target = objectsFractionBottom [objectsFractionBottom.Count - 1].transform;
		} else {
			tex.rightAnchor.target = objects [objects.Count - 1].transform;
		}
		
		tex.rightAnchor.Set (1f, 0f);
		tex.ResetAnchors ();
		
	}


	/// <summary>
	/// Walks the tokens once, keeping plain text in sb and the script and row flags between tokens.
	/// Each structural token first flushes pending text as a label with the current flags, which
	/// also clears the script flags, then adds its own piece. Example: ["x","^","2","+","y"] gives
	/// "x" normal, "2" superscript (flushed by "+"), then "+" and "y" normal.
	/// </summary>
	void ProcessTokens() {
		bool isLastToken = false;
		
		// Process what kind of labels we are going to add
		bool isSuper = false;
		bool isSub = false;
		
		bool isFractionTop = false;
		bool isFractionBottom = false;
		// Set by "S" and cleared by the next "<", so only the bar right after a big root is drawn
		// big.
		bool isBigRoot = false;
		
		
		StringBuilder sb = new StringBuilder();
		
		for (int i=0, iMax = tokens.Count; i<iMax; i++) {
			if (tokens[i].Equals ("R")) {	// ROOT
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				if (isFractionTop) {
					AddRootToFraction(true, false);
				} else if (isFractionBottom) {
					AddRootToFraction(false, true);
				} else {
					AddRoot();
				}
			} else if (tokens[i].Equals ("S")) {	// BIG ROOT
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				isBigRoot = true;
				AddBigRoot();
			} else if (tokens[i].Equals ("<")) {	// ROOT BAR
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				BeginRootBar(isFractionTop, isFractionBottom, isBigRoot);
				isBigRoot = false;
			} else if (tokens[i].Equals ("/")) {	// DIVISION SIGN
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				AddLabel("/", isSuper, isSub, isFractionTop, isFractionBottom);
			} else if (tokens[i].Equals (">")) {	// DELIMITER FOR CLOSING ROOT BAR
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				FinishRootBar(isFractionTop, isFractionBottom);
			} else if (tokens[i].Equals ("(")) {	// START OF PARENTHESIS SEQUENCE
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				// "(" is not drawn on its own; it stays in sb and leads the next flushed text, so
				// "(" "a" ")" gives the labels "(a" and ")".
				sb.Append("(");
			} else if (tokens[i].Equals (")")) {	// CLOSING OF PARENTHESIS SEQUENCE
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				sb.Append(")");
				AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
				// After the ")" label the script flags stay as they were, since only the flush
				// above resets them.
				sb.Length=0;
			} else if (tokens[i].Equals ("[")) {	// START OF PARENTHESIS SEQUENCE
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				AddOpenParenthesis();
			} else if (tokens[i].Equals ("]")) {	// CLOSING OF PARENTHESIS SEQUENCE
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				AddCloseParenthesis();
			} else if (tokens[i].Equals ("{")) {		// FRACTION OPEN TAG
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				// Text after "{" goes to the new fraction's Top row until "|" switches it to
				// Bottom.
				isFractionTop = true;
				isFractionBottom = false;
				
				NewFraction();
			} else if (tokens[i].Equals ("}")) {		// FRACTION CLOSING TAG
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				isFractionTop = false;
				isFractionBottom = false;
				
				DumpFraction();
			} else if (tokens[i].Equals ("*")) {		// MULTIPLIER (SORT OF)
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				// "*" adds a single-space label as the gap between factors.
				AddLabel(" ", isSuper, isSub, isFractionTop, isFractionBottom);
			} else if (tokens[i].Equals ("+")) {		// SUM (DO NOT NEED SPACE)
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				AddLabel("+", isSuper, isSub, isFractionTop, isFractionBottom);
			} else if (tokens[i].Equals ("^")) {		// SUPERSCRIPT
				
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
				}
				
				// sb is cleared even when it was empty, and the flag set after the flush raises
				// only the text that follows.
				sb.Length = 0;
				
				isSuper = true;
				
			} else if (tokens[i].Equals ("_")) {		// SUBSCRIPT
				
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
				}
				
				sb.Length = 0;
				
				isSub = true;
				
			} else if (tokens[i].Equals ("|")) {		// FRACTION BAR (DELIMITER BETWEEN TOP AND BOTTOM)
				// "|" does anything only while the top row is open; elsewhere it is ignored and
				// pending text stays in sb.
				if (isFractionTop) {
					if (sb.Length > 0) {
						AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
						isSuper = false;
						isSub = false;
						sb.Length = 0;
					}
					isFractionTop = false;
					isFractionBottom = true;
				} 
			} else if (tokens[i].Equals ("=")) {
				if (sb.Length > 0) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
				}
				
				sb.Append(" = ");
				// Adds three labels, a space, " = " and a space, each chained after the last.
				AddLabel(" ", isSuper, isSub, isFractionTop, isFractionBottom);
				AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
				AddLabel(" ", isSuper, isSub, isFractionTop, isFractionBottom);
				
				sb.Length = 0;
				
				
			} else {	// JUST TEXT
				
				// Text tokens are joined until a structural token flushes them; the last token is
				// appended and flushed here because no later token will do it.
				if (i == iMax-1) {	// We are the last element, should output
					sb.Append(tokens[i]);
					isLastToken = true;
				}
				
				if (isLastToken) {
					AddLabel(sb.ToString(), isSuper, isSub, isFractionTop, isFractionBottom);
					isSuper = false;
					isSub = false;
					sb.Length = 0;
					isLastToken = false;
				} else {
					sb.Append (tokens [i]);
				}
				
			}
		}
	}
}
