/*
 * Lays out a math formula as a row of NGUI widgets built from a list of string tokens. SetTokens
 * refreshes the label prefab and the sizes derived from fontSize, then ProcessTokens walks the
 * tokens: it collects plain text into runs and calls the helpers that add labels, roots, root
 * bars, bracket sprites and fractions. Each new element is anchored to the right edge of the one
 * before it, either in objects or in the open fraction's top or bottom list, so the row grows left
 * to right. Main-row labels, brackets and fractions are anchored about the widget's vertical
 * center. A closed fraction gets its height at once, but its line width and horizontal place are
 * set only when CheckFractions is called afterwards, once its top and bottom contents can be
 * measured.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ArabicSupport;

/// <summary>
/// Needs a UIWidget on the same GameObject, which SetTokens anchors. It also needs these prefabs in
/// a Resources folder: FormulaLabelLight or FormulaLabelRegular, FormulaFraction,
/// FormulaOpenParenthesis, FormulaCloseParenthesis, FormulaRoot and FormulaRootBar. FormulaFraction
/// must contain children named Top, Bottom and Line, found by name throughout.
/// </summary>
public class FormulaLabelWidget : MonoBehaviour {

    private const float heightRatio = 1.333f; // This is the height ratio of the font I am using at the moment.
    /// <summary>
    /// Multiplies height to give bigRootWidth; for fontSize 20 that is 26.66 * 0.7 = 18.66.
    /// </summary>
    private const float fontRatio = 0.7f;
    /// <summary>
    /// Multiplies height to give parenthesisWidth (26.66 * 0.2 = 5.33 for fontSize 20); superscript
    /// and subscript offsets come from offsetScript instead.
    /// </summary>
    private const float offsetSubscript = 0.2f;

    /// <summary>
    /// Picks the label prefab in SetFont; DEFAULT and MAX_FONTTYPES both fall back to the light
    /// prefab.
    /// </summary>
    public enum FontType {
        DEFAULT,
        OPENSANS_LIGHT,
        OPENSANS_REGULAR,
        MAX_FONTTYPES
    }

    /// <summary>
    /// The formula input, one string per token. The single-character symbols tested in
    /// ProcessTokens act as commands, and any other string is text. SetTokens replaces the whole
    /// list.
    /// </summary>
    [HideInInspector]
    public List<string> tokens;
    /// <summary>
    /// Absolute offset given to the widget's top anchor in SetTokens; the relative term there is
    /// fixed at 1.
    /// </summary>
    public float topAnchorOffset = 0;

    /// <summary>
    /// Every fraction opened by '{', in creation order; the last entry is the one being filled. The
    /// list is created on the first fraction.
    /// </summary>
    private List<GameObject> fractions;
    /// <summary>
    /// For each fraction closed by '}', its index in objects. CheckFractions pairs entry i here
    /// with fractions[i], so both lists must grow in step.
    /// </summary>
    private List<int> fractionPositions;

    /// <summary>
    /// Labels and roots inside the open fraction's Top container, left to right. NewFraction
    /// replaces the list, so it only holds the current fraction's numerator.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objectsFractionTop;
    /// <summary>
    /// Same as objectsFractionTop, but for the Bottom container of the open fraction.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objectsFractionBottom;
    /// <summary>
    /// Applied to each widget when it is created, so a change only affects elements built after it.
    /// </summary>
    public Color32 color; 
    /// <summary>
    /// Read again by SetTokens through SetFont, so a value set in the inspector takes effect on the
    /// next build.
    /// </summary>
    public FontType fontType;
    /// <summary>
    /// The main row in left-to-right order: text labels, bracket sprites, root signs and closed
    /// fractions. Each new element anchors to the previous entry, and the last entry sets the
    /// widget's right and bottom edges. Labels inside fractions and root bars are not listed here.
    /// </summary>
    [HideInInspector]
    public List<GameObject> objects = new List<GameObject>();

    /// <summary>
    /// SetTokens always calls SetFont first, so this initial value is replaced before any label is
    /// loaded.
    /// </summary>
    private string currentPrefabName = "FormulaLabel";
    private string prefabRegular = "FormulaLabelRegular";
    private string prefabLight = "FormulaLabelLight";
    /// <summary>
    /// Static, so all instances share it. RecalculateSizes overwrites it from the calling
    /// instance's fontSize, and every size below is derived from it.
    /// </summary>
    private static float height = 10;
    /// <summary>
    /// Holds the bar made at a '&lt;' token until the matching '&gt;' lets FinishRootBar stretch
    /// it.
    /// </summary>
    private GameObject rootBar; // This is used to generate the root bar

    /// <summary>
    /// Base size. Labels render at (int)(fontSize * 1.3333), so 20 gives 26, and every layout size
    /// scales with it through height.
    /// </summary>
    public int fontSize = 20;
    /// <summary>
    /// This and the width and height fields below are recomputed by RecalculateSizes on each
    /// SetTokens; any initializer here is replaced before use.
    /// </summary>
    private float parenthesisHeight;
    private float parenthesisWidth;
    private float rootWidth = 20;
    private float rootBarHeight;

    private float bigRootWidth = 30;
    /// <summary>
    /// Added to the 0.5 relative term of the small root's vertical anchors and of its bar's, so
    /// both move by the same fraction of the widget height and the bar stays level with the sign.
    /// </summary>
    private float offsetRoot;
    private float rootHeight;


    /// <summary>
    /// Plays the same role as offsetRoot, for the big root and its bar.
    /// </summary>
    private float offsetBigRoot;
    private float bigRootHeight;
    /// <summary>
    /// How far a superscript's bottom sits below the center line, or a subscript's top above it;
    /// height / 6 after RecalculateSizes.
    /// </summary>
    private float offsetScript = 6;

    /// <summary>
    /// Gives tokens an empty list before any SetTokens call.
    /// </summary>
    void Awake()
    {
        tokens = new List<string>();
    }

    /// <summary>
    /// Only stores the color; elements already built keep theirs.
    /// </summary>
    public void SetColor(Color32 to)
    {
        color = to;
    }

    /// <summary>
    /// Maps the font choice to the prefab that AddLabel and AddLabelToFraction load. Only
    /// OPENSANS_REGULAR picks the regular prefab; every other value picks the light one.
    /// </summary>
    public void SetFont(FontType to)
    {
        fontType = to;
        switch (fontType)
        {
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
    /// Builds the formula, and the order matters. SetFont and RecalculateSizes must run first,
    /// because every add helper reads currentPrefabName and the derived sizes. The anchoring at the
    /// end needs ProcessTokens to have produced at least one main-row object, or
    /// objects[objects.Count - 1] throws. CheckFractions is not called here.
    /// </summary>
    public void SetTokens(List<string> to)
    {
        SetFont(fontType);
        RecalculateSizes();
        tokens = to;
        ProcessTokens();

        UIWidget widget = GetComponent<UIWidget>();
        // The widget's right edge follows the last element's right edge, so the widget's width
        // covers the whole row.
        widget.rightAnchor.target = objects[objects.Count - 1].transform;
        widget.rightAnchor.Set(1f, 0f);
        // The bottom edge sits 10% up the last element's height. The top anchor keeps its existing
        // target and only gets the offset topAnchorOffset.
        widget.bottomAnchor.target = objects[objects.Count - 1].transform;
        widget.bottomAnchor.Set(0.1f, 0f);
        widget.topAnchor.Set(1f, topAnchorOffset);
        widget.ResetAnchors();
    }

    /// <summary>
    /// Finishes fraction layout after the row is built, because it needs the measured widths of
    /// each fraction's Top and Bottom containers. Returns at once if no fraction was ever opened.
    /// It loops over fractions but reads fractionPositions[i], so every opened fraction must also
    /// have been closed by '}'.
    /// </summary>
    public void CheckFractions()
    {

        if(fractions==null)
        {
            return;
        }

        // Checking the length of the tops and bottoms of the fractions

        for (int i =0 ; i < fractions.Count;i++)
        {
            // fractionPositions[i] finds the fraction's slot in objects; fractions itself only
            // supplies the loop count.
            GameObject fraction = objects[fractionPositions[i]];

            Transform oTop = fraction.transform.FindChildByName("Top");
            UIWidget top = oTop.GetComponent<UIWidget>();
            // Each side's width comes from the bounds of its widget including children, which are
            // the labels and roots anchored inside it.
            Bounds topBounds = NGUIMath.CalculateRelativeWidgetBounds(top.gameObject.transform, true);
            float topSize = topBounds.extents.x*2.0f;

            Transform oBot = fraction.transform.FindChildByName("Bottom");
            UIWidget bottom = oBot.GetComponent<UIWidget>();
            Bounds bottomBounds = NGUIMath.CalculateRelativeWidgetBounds(bottom.gameObject.transform, true);
            float bottomSize = bottomBounds.extents.x * 2.0f;


            bool bigTop = false;
            float lineSize = 0f;

            // The line takes the wider side's width. On a tie the bottom's width is used, which is
            // the same value.
            if(topSize>bottomSize)
            {
                bigTop = true;
                lineSize = topSize;
            }
            else
            {
                lineSize = bottomSize;
            }

            Transform lineTransform = fraction.transform.FindChildByName("Line");
            UITexture line = lineTransform.GetComponent<UITexture>();
            line.rightAnchor.target = fraction.transform;
            // Relative 0 is the fraction's left edge, so the line ends lineSize units right of it.
            // For example, a 40-wide top and a 20-wide bottom give a 40-unit line.
            line.rightAnchor.Set(0, lineSize);
            line.ResetAnchors();

            top.leftAnchor.target = line.transform;
            top.rightAnchor.target = line.transform;

            bottom.leftAnchor.target = line.transform;
            bottom.rightAnchor.target = line.transform;


            // First stretch both sides to the line's full width.
            top.leftAnchor.Set(0, 0);
            top.rightAnchor.Set(1, 0);
            bottom.leftAnchor.Set(0, 0);
            bottom.rightAnchor.Set(1, 0);

            // Then pull the narrower side back to its own width, centered on the line. With a
            // 40-unit line and a 20-unit bottom, the bottom spans from center - 10 to center + 10.
            if (bigTop)
            {
                bottom.leftAnchor.Set(0.5f, -bottomSize / 2);
                bottom.rightAnchor.Set(0.5f, bottomSize / 2);
            }
            else
            {
                top.leftAnchor.Set(0.5f, -topSize / 2);
                top.rightAnchor.Set(0.5f, topSize / 2);
            }


            top.ResetAnchors();
            bottom.ResetAnchors();

            // Now lets attach the fraction line and top and bottom to the last piece .
            
            UIWidget fractionWidget = fraction.GetComponent<UIWidget>();
            // Places the fraction 5 units right of the element before it in objects, or 5 units in
            // from this widget's left edge when it comes first. Its right edge sits 5 units past
            // the line, so the element chained after the fraction keeps a gap.
            if(fractionPositions[i]>0)
            {
                fractionWidget.leftAnchor.target = objects[fractionPositions[i]-1].transform;
                fractionWidget.leftAnchor.Set(1f, 5f);
                fractionWidget.rightAnchor.target = line.transform;
                fractionWidget.rightAnchor.Set(1f, 5f);

            }
            else
            {
                fractionWidget.leftAnchor.target = transform;
                fractionWidget.leftAnchor.Set(0f, 5f);
                fractionWidget.rightAnchor.target = line.transform;
                fractionWidget.rightAnchor.Set(1f, 5f);

            }
            fractionWidget.ResetAnchors();

        }

    }


    /// <summary>
    /// Derives every layout size from fontSize. For fontSize 20: height 26.66, parenthesisHeight
    /// 63.98 (2.4 × height), rootHeight and rootBarHeight 26.66, bigRootHeight 53.32. The widths
    /// are parenthesisWidth 5.33, rootWidth 10.66 and bigRootWidth 18.66, and offsetScript is 4.44.
    /// </summary>
    private void RecalculateSizes()
    {
        height = fontSize * heightRatio;
        parenthesisHeight = height * 1.9f + height / 2;
        rootHeight = height;
        rootBarHeight = height;        
        bigRootHeight = height * 2;

        parenthesisWidth = height * offsetSubscript;
        rootWidth = height * 0.4f;
        bigRootWidth = height * fontRatio;
        offsetScript = height / 6;
    }

    /// <summary>
    /// Adds one text label to the main row, or hands it to AddLabelToFraction while a fraction side
    /// is open. Plain text spans ±h/2 about the center line. A superscript spans from offsetScript
    /// below the center up to h/2 above it, and a subscript mirrors that, so both are shorter than
    /// plain text of the same content. If isSuper and isSub are both set, superscript wins.
    /// </summary>
    private void AddLabel(string text,bool isSuper, bool isSub,bool isFractionTop,bool isFractionBottom)
    {
        

        if(isFractionTop || isFractionBottom)
        {
            AddLabelToFraction(text, isSuper, isSub, isFractionTop, isFractionBottom);
        }
        else
        { 

            // Loaded from Resources on every call; the prefab must carry a UILabel.
            GameObject label = (GameObject)Resources.Load(currentPrefabName, typeof(GameObject));
            objects.Add(NGUITools.AddChild(gameObject, label));
            objects[objects.Count - 1].name = text;
            objects[objects.Count - 1].GetComponent<UILabel>().text = text;
            
            objects[objects.Count - 1].GetComponent<UILabel>().fontSize = (int)(fontSize * 1.3333);
            objects[objects.Count - 1].GetComponent<UILabel>().depth = 8;
            objects[objects.Count - 1].GetComponent<UILabel>().color = color;
            UILabel widget = objects[objects.Count - 1].GetComponent<UILabel>();

            // Twice the absolute corner values of drawingDimensions, which equals the label's size
            // when its pivot is centered.
            float h = Mathf.Abs(widget.drawingDimensions.y)*2.0f;
            float w = Mathf.Abs(widget.drawingDimensions.x) * 2.0f;

            if (isSuper)
            {
                // Count > 1 means an earlier element exists, so the label starts at that element's
                // right edge and is w wide. Otherwise it starts at this widget's left edge.
                if (objects.Count > 1)
                {
                    widget.SetAnchor(objects[objects.Count-2]);
                    widget.leftAnchor.Set(1, 0);
                    widget.rightAnchor.Set(1, w);
                }
                else
                {
                    widget.SetAnchor(gameObject);
                    widget.leftAnchor.Set(0, 0);
                    widget.rightAnchor.Set(0, w);
                }
                // SetAnchor pointed every edge at the left neighbour, so the vertical edges are
                // retargeted to this widget to keep the row on one center line.
                widget.topAnchor.target = gameObject.transform;
                widget.topAnchor.Set(0.5f, h / 2);
                widget.bottomAnchor.target = gameObject.transform;
                widget.bottomAnchor.Set(0.5f, -offsetScript);

            }
            else if (isSub)
            {
                if (objects.Count > 1)
                {
                    widget.SetAnchor(objects[objects.Count - 2]);
                    widget.leftAnchor.Set(1, 0);
                    widget.rightAnchor.Set(1, w);
                }
                else
                {
                    widget.SetAnchor(gameObject);
                    widget.leftAnchor.Set(0, 0);
                    widget.rightAnchor.Set(0, w);
                }
                widget.topAnchor.target = gameObject.transform;
                widget.topAnchor.Set(0.5f, offsetScript);
                widget.bottomAnchor.target = gameObject.transform;
                widget.bottomAnchor.Set(0.5f, -h / 2);
            }
            else
            {
                if (objects.Count > 1)
                {
                    widget.SetAnchor(objects[objects.Count-2]);
                    widget.leftAnchor.Set(1, 0);
                    widget.rightAnchor.Set(1, w);
                    // Retargeted for the same reason. In the first-element branch below, SetAnchor
                    // already aimed the edges at this widget, so only the values change.
                    widget.bottomAnchor.target = gameObject.transform;
                    widget.bottomAnchor.Set(0.5f, -h / 2);
                    widget.topAnchor.target = gameObject.transform;
                    widget.topAnchor.Set(0.5f, h / 2);
                }
                else
                {
                    widget.SetAnchor(gameObject);
                    widget.leftAnchor.Set(0, 0);
                    widget.rightAnchor.Set(0, w);
                    widget.bottomAnchor.Set(0.5f, -h / 2);
                    widget.topAnchor.Set(0.5f, h / 2);
                }

            }

            widget.ResetAnchors();


        }


    }


    /// <summary>
    /// Starts a fraction at '{'. It makes fresh top and bottom lists, so the first entry on each
    /// side anchors to its container, and creates a FormulaFraction instance. The instance joins
    /// objects only at '}'.
    /// </summary>
    private void NewFraction()
    {
        objectsFractionBottom = new List<GameObject>();
        objectsFractionTop = new List<GameObject>();

        if (fractions==null)
        {
            fractions = new List<GameObject>();
        }

        // Parented directly under this widget and not yet chained to any element.
        fractions.Add(NGUITools.AddChild(gameObject, Resources.Load<GameObject>("FormulaFraction")));
    }

    /// <summary>
    /// Closes the current fraction at '}'. It appends the fraction to objects so later elements
    /// chain to its right edge, and records its index for CheckFractions. It also gives the
    /// fraction a height of 2 × height centered on the row (53.32 for fontSize 20). Its left and
    /// right edges are left to CheckFractions.
    /// </summary>
    private void DumpFraction()
    {
        objects.Add(fractions[fractions.Count-1]);
        objects[objects.Count - 1].name = "Fraction"; 
        UIWidget widget = objects[objects.Count - 1].GetComponent<UIWidget>();

        if(fractionPositions==null)
        {
            fractionPositions = new List<int>();
        }

        // Count - 1 is the fraction's own index, since it was just appended.
        fractionPositions.Add(objects.Count-1);

        float h = height*2.0f;
        widget.bottomAnchor.target = gameObject.transform;
        widget.bottomAnchor.Set(0.5f, -h / 2);
        widget.topAnchor.target = gameObject.transform;
        widget.topAnchor.Set(0.5f, h / 2);
        widget.ResetAnchors();

    }


    /// <summary>
    /// Adds a label inside the open fraction's Top or Bottom container and chains it to the
    /// previous entry on that side. Plain text fills the container from bottom edge to top edge. A
    /// superscript spans from the top edge down to offsetScript below the container's middle. A
    /// subscript spans from offsetScript above the middle down to the bottom edge.
    /// </summary>
    private void AddLabelToFraction(string text, bool isSuper, bool isSub, bool isFractionTop, bool isFractionBottom)
    {
        
        GameObject label = (GameObject)Resources.Load(currentPrefabName, typeof(GameObject));

        UILabel widget;
        Transform fractionEntry;
        if (isFractionTop)
        {
            GameObject top = fractions[fractions.Count-1].transform.FindChildByName("Top").gameObject;
            GameObject temp = NGUITools.AddChild(top, label);
            objectsFractionTop.Add(temp);

            objectsFractionTop[objectsFractionTop.Count - 1].name = text;
            objectsFractionTop[objectsFractionTop.Count - 1].GetComponent<UILabel>().text = text;
            objectsFractionTop[objectsFractionTop.Count - 1].GetComponent<UILabel>().fontSize = (int)(fontSize * 1.3333);
            objectsFractionTop[objectsFractionTop.Count - 1].GetComponent<UILabel>().depth = 8;
            objectsFractionTop[objectsFractionTop.Count - 1].GetComponent<UILabel>().color = color;
            widget = objectsFractionTop[objectsFractionTop.Count - 1].GetComponent<UILabel>();
        }
        else
        {
            GameObject bottom = fractions[fractions.Count - 1].transform.FindChildByName("Bottom").gameObject;
            GameObject temp = NGUITools.AddChild(bottom, label);
            objectsFractionBottom.Add(temp);

            objectsFractionBottom[objectsFractionBottom.Count - 1].name = text;
            objectsFractionBottom[objectsFractionBottom.Count - 1].GetComponent<UILabel>().text = text;
            objectsFractionBottom[objectsFractionBottom.Count - 1].GetComponent<UILabel>().fontSize = (int)(fontSize * 1.3333);
            objectsFractionBottom[objectsFractionBottom.Count - 1].GetComponent<UILabel>().depth = 8;
            objectsFractionBottom[objectsFractionBottom.Count - 1].GetComponent<UILabel>().color = color;
            widget = objectsFractionBottom[objectsFractionBottom.Count - 1].GetComponent<UILabel>();
        }

        // Recolors the fraction line on each label, so it ends up in the color that was current
        // when the fraction's last label was added.
        fractions[fractions.Count - 1].transform.FindChildByName("Line").GetComponent<UITexture>().color = color;

        
        float w = Mathf.Abs(widget.drawingDimensions.x) * 2.0f;


        if (isFractionTop)
        {
            fractionEntry = fractions[fractions.Count - 1].transform.FindChildByName("Top");
            // The first label on a side starts at the container's left edge; later ones start at
            // the previous label's right edge.
            if (objectsFractionTop.Count > 1)
            {
                widget.SetAnchor(objectsFractionTop[objectsFractionTop.Count - 2]);
                widget.leftAnchor.Set(1, 0);
                widget.rightAnchor.Set(1, w);
            }
            else
            {
                widget.SetAnchor(fractionEntry);
                widget.leftAnchor.Set(0, 0);
                widget.rightAnchor.Set(0, w);
            }

            if (isSuper)
            {
                widget.topAnchor.target = fractionEntry;
                widget.topAnchor.Set(1f, 0f);
                widget.bottomAnchor.target = fractionEntry;
                widget.bottomAnchor.Set(0.5f, -offsetScript);

            }
            else if (isSub)
            {
                widget.topAnchor.target = fractionEntry;
                widget.topAnchor.Set(0.5f, offsetScript);
                widget.bottomAnchor.target = fractionEntry;
                widget.bottomAnchor.Set(0f, 0f);
            }
            else
            {
                widget.bottomAnchor.target = fractionEntry;
                widget.topAnchor.target = fractionEntry;
                widget.bottomAnchor.Set(0, 0);
                widget.topAnchor.Set(1f, 0f);

            }


        }
        else
        {
            fractionEntry = fractions[fractions.Count - 1].transform.FindChildByName("Bottom");
            if (objectsFractionBottom.Count > 1)
            {
                widget.SetAnchor(objectsFractionBottom[objectsFractionBottom.Count - 2]);
                widget.leftAnchor.Set(1, 0);
                widget.rightAnchor.Set(1, w);
            }
            else
            {
                widget.SetAnchor(fractionEntry);
                widget.leftAnchor.Set(0, 0);
                widget.rightAnchor.Set(0, w);
            }

            if (isSuper)
            {
                widget.topAnchor.target = fractionEntry;
                widget.topAnchor.Set(1f, 0f);
                widget.bottomAnchor.target = fractionEntry;
                widget.bottomAnchor.Set(0.5f, -offsetScript);

            }
            else if (isSub)
            {
                widget.topAnchor.target = fractionEntry;
                widget.topAnchor.Set(0.5f, offsetScript);
                widget.bottomAnchor.target = fractionEntry;
                widget.bottomAnchor.Set(0f, 0f);
            }
            else
            {
                widget.bottomAnchor.target = fractionEntry;
                widget.topAnchor.target = fractionEntry;
                widget.bottomAnchor.Set(0, -0);
                widget.topAnchor.Set(1f, 0f);

            }
        }

        widget.ResetAnchors();


        // The container's right edge follows the newest label, so the container widens as labels
        // are added and CheckFractions can measure the whole side.
        UIWidget fractionEntryWidget = fractionEntry.GetComponent<UIWidget>();
        fractionEntryWidget.rightAnchor.target = widget.transform;
        fractionEntryWidget.rightAnchor.Set(1f, 0f);
        fractionEntryWidget.ResetAnchors();
    }

    /// <summary>
    /// Adds the tall sprite for '['; the '(' token instead becomes ordinary label text. The width
    /// is parenthesisWidth + height / 15 (5.33 + 1.78 = 7.11 for fontSize 20). The height is
    /// parenthesisHeight, 63.98, which is taller than a fraction's 53.32, and it is centered on the
    /// row.
    /// </summary>
    private void AddOpenParenthesis()
    {
        GameObject parenthesis = Resources.Load<GameObject>("FormulaOpenParenthesis");
        objects.Add(NGUITools.AddChild(gameObject, parenthesis));
        objects[objects.Count - 1].name = "(";
        objects[objects.Count - 1].GetComponent<UISprite>().spriteName = "formula_openparenthesis";
        objects[objects.Count - 1].GetComponent<UISprite>().depth = 8;
        objects[objects.Count - 1].GetComponent<UISprite>().color = color;

        UISprite widget = objects[objects.Count - 1].GetComponent<UISprite>();

        float h = parenthesisHeight;
        float w = parenthesisWidth + (height / 15);

        if (objects.Count > 1)
        {
            widget.SetAnchor(objects[objects.Count - 2]);
            widget.leftAnchor.Set(1, 0);
            widget.rightAnchor.Set(1, w);
        }
        else
        {
            widget.SetAnchor(gameObject);
            widget.leftAnchor.Set(0, 0);
            widget.rightAnchor.Set(0, w);
        }

        widget.bottomAnchor.target = gameObject.transform;
        widget.bottomAnchor.Set(0.5f, -h / 2);
        widget.topAnchor.target = gameObject.transform;
        widget.topAnchor.Set(0.5f, h / 2);
        widget.ResetAnchors();
    }

    /// <summary>
    /// Mirrors AddOpenParenthesis for ']' with the closing sprite; the sizes and anchoring are the
    /// same.
    /// </summary>
    private void AddCloseParenthesis()
    {

        GameObject parenthesis = Resources.Load<GameObject>("FormulaCloseParenthesis");
        objects.Add(NGUITools.AddChild(gameObject, parenthesis));
        objects[objects.Count - 1].name = ")";
        objects[objects.Count - 1].GetComponent<UISprite>().spriteName = "formula_closeparenthesis";
        objects[objects.Count - 1].GetComponent<UISprite>().depth = 8;
        objects[objects.Count - 1].GetComponent<UISprite>().color = color;

        UISprite widget = objects[objects.Count - 1].GetComponent<UISprite>();

        float h = parenthesisHeight;
        float w = parenthesisWidth + (height /15);

        if (objects.Count > 1)
        {
            widget.SetAnchor(objects[objects.Count - 2]);
            widget.leftAnchor.Set(1, 0);
            widget.rightAnchor.Set(1, w);
        }
        else
        {
            widget.SetAnchor(gameObject);
            widget.leftAnchor.Set(0, 0);
            widget.rightAnchor.Set(0, w);
        }

        widget.bottomAnchor.target = gameObject.transform;
        widget.bottomAnchor.Set(0.5f, -h / 2);
        widget.topAnchor.target = gameObject.transform;
        widget.topAnchor.Set(0.5f, h / 2);
        widget.ResetAnchors();
    }

    /// <summary>
    /// Adds a small root sign for 'R' on the main row, rootWidth wide and rootHeight tall (10.66 by
    /// 26.66 for fontSize 20). A following '&lt;' starts its bar from this sign's right edge.
    /// </summary>
    private void AddRoot()
    {
        GameObject root = Resources.Load<GameObject>("FormulaRoot");
        objects.Add(NGUITools.AddChild(gameObject, root));
        objects[objects.Count - 1].name = "Root";
        objects[objects.Count - 1].GetComponent<UISprite>().depth = 8;
        objects[objects.Count - 1].GetComponent<UISprite>().color = color;


        UISprite widget = objects[objects.Count - 1].GetComponent<UISprite>();

        float h = rootHeight;
        float w = rootWidth;

        if (objects.Count > 1)
        {
            widget.SetAnchor(objects[objects.Count - 2]);
            widget.leftAnchor.Set(1, 0);
            widget.rightAnchor.Set(1, w);
        }
        else
        {
            widget.SetAnchor(gameObject);
            widget.leftAnchor.Set(0, 0);
            widget.rightAnchor.Set(0, w);
        }

        widget.bottomAnchor.target = gameObject.transform;
        widget.bottomAnchor.Set(0.5f + offsetRoot, -h / 2);
        widget.topAnchor.target = gameObject.transform;
        widget.topAnchor.Set(0.5f + offsetRoot, h / 2);
        widget.ResetAnchors();

    }

    /// <summary>
    /// Adds the root sign for 'S' from the same FormulaRoot prefab at bigRootWidth by
    /// bigRootHeight, twice the small height and equal to a fraction's height. It always goes on
    /// the main row, even while a fraction side is open.
    /// </summary>
    private void AddBigRoot()
    {
        GameObject bigRoot = Resources.Load<GameObject>("FormulaRoot");
        objects.Add(NGUITools.AddChild(gameObject, bigRoot));
        objects[objects.Count - 1].name = "Big Root"; 
        objects[objects.Count - 1].GetComponent<UISprite>().depth = 8;
        objects[objects.Count - 1].GetComponent<UISprite>().color = color;


        UISprite widget = objects[objects.Count - 1].GetComponent<UISprite>();

        float h = bigRootHeight;
        float w = bigRootWidth;

        if (objects.Count > 1)
        {
            widget.SetAnchor(objects[objects.Count - 2]);
            widget.leftAnchor.Set(1, 0);
            widget.rightAnchor.Set(1, w);
        }
        else
        {
            widget.SetAnchor(gameObject);
            widget.leftAnchor.Set(0, 0);
            widget.rightAnchor.Set(0, w);
        }

        widget.bottomAnchor.target = gameObject.transform;
        widget.bottomAnchor.Set(0.5f + offsetBigRoot, -h / 2);
        widget.topAnchor.target = gameObject.transform;
        widget.topAnchor.Set(0.5f + offsetBigRoot, h / 2);
        widget.ResetAnchors();

    }
    /// <summary>
    /// Adds a root sign inside the open fraction's Top or Bottom container, rootWidth wide. Its
    /// vertical edges follow the previous entry on that side, or the container if it is first. In a
    /// numerator it runs from 10% of that height up to the top; in a denominator it runs from the
    /// bottom up to 90%.
    /// </summary>
    private void AddRootToFraction(bool isFractionTop,bool isFractionBottom)
    {
        GameObject root = Resources.Load<GameObject>("FormulaRoot");

        Transform fractionEntry;
        UISprite widget;
        if (isFractionTop)
        {
            GameObject top = fractions[fractions.Count-1].transform.FindChildByName("Top").gameObject;

            GameObject temp = NGUITools.AddChild(top, root);
            objectsFractionTop.Add(temp);

            objectsFractionTop[objectsFractionTop.Count - 1].name = "Root"; 
            objectsFractionTop[objectsFractionTop.Count - 1].GetComponent<UISprite>().depth = 8;
            objectsFractionTop[objectsFractionTop.Count - 1].GetComponent<UISprite>().color = color;
            widget = objectsFractionTop[objectsFractionTop.Count - 1].GetComponent<UISprite>();

        }
        else
        {
            GameObject bottom = fractions[fractions.Count - 1].transform.FindChildByName("Bottom").gameObject;

            GameObject temp = NGUITools.AddChild(bottom, root);
            objectsFractionBottom.Add(temp);

            objectsFractionBottom[objectsFractionBottom.Count-1].name = "Root"; 
            objectsFractionBottom[objectsFractionBottom.Count - 1].GetComponent<UISprite>().depth = 8;
            objectsFractionBottom[objectsFractionBottom.Count - 1].GetComponent<UISprite>().color = color;
            widget = objectsFractionBottom[objectsFractionBottom.Count - 1].GetComponent<UISprite>();
        }



        // The width is fixed; the height comes from the neighbour or container rather than from
        // rootHeight.
        float w = rootWidth;

        if (isFractionTop)
        {
            fractionEntry = fractions[fractions.Count - 1].transform.FindChildByName("Top");

            if (objectsFractionTop.Count > 1)
            {
                widget.SetAnchor(objectsFractionTop[objectsFractionTop.Count - 2]);
                widget.leftAnchor.Set(1, 0);
                widget.rightAnchor.Set(1, w);
                widget.bottomAnchor.target = objectsFractionTop[objectsFractionTop.Count - 2].transform;
                widget.bottomAnchor.Set(0.1f, 0f);
                widget.topAnchor.target = objectsFractionTop[objectsFractionTop.Count - 2].transform;
                widget.topAnchor.Set(1f, 0f);
                widget.ResetAnchors();
            }
            else
            {
                widget.SetAnchor(fractionEntry);
                widget.leftAnchor.Set(0, -1);
                widget.rightAnchor.Set(0, w);
                widget.bottomAnchor.target = fractionEntry.transform;
                widget.bottomAnchor.Set(0.1f, 0f);
                widget.topAnchor.target = fractionEntry.transform;
                widget.topAnchor.Set(1f, 0f);
                widget.ResetAnchors();
            }


        }
        else if (isFractionBottom)
        {
            fractionEntry = fractions[fractions.Count - 1].transform.FindChildByName("Bottom");

            if (objectsFractionBottom.Count > 1)
            {
                widget.SetAnchor(objectsFractionBottom[objectsFractionBottom.Count - 2]);
                widget.leftAnchor.Set(1, 0);
                widget.rightAnchor.Set(1, w);
                widget.topAnchor.target = objectsFractionBottom[objectsFractionBottom.Count - 2].transform;
                widget.topAnchor.Set(0.9f, 0f);
                widget.bottomAnchor.target = objectsFractionBottom[objectsFractionBottom.Count - 2].transform;
                widget.bottomAnchor.Set(0f, 0f);
                widget.ResetAnchors();
            }
            else
            {
                widget.SetAnchor(fractionEntry);
                widget.leftAnchor.Set(0, 0);
                widget.rightAnchor.Set(0, w);
                widget.topAnchor.target = fractionEntry.transform;
                widget.topAnchor.Set(0.9f, 0f);
                widget.bottomAnchor.target = fractionEntry.transform;
                widget.bottomAnchor.Set(0f, 0f);
                widget.ResetAnchors();
            }


            
        }



        widget.ResetAnchors();

    }

    /// <summary>
    /// Starts the bar for '&lt;', parented to the open fraction side or to this widget. Its left
    /// edge sits one unit inside the right edge of the last element on that side, normally the root
    /// sign just added, so the bar and sign overlap. Its vertical span matches the sign: ±height
    /// for a big root, 10%–100% or 0–90% of a fraction side, or ±rootBarHeight/2 about the center.
    /// </summary>
    private void BeginRootBar(bool isTopFraction, bool isBottomFraction,bool isBigRoot)
    {
        GameObject rootBarPrefab = Resources.Load<GameObject>("FormulaRootBar");
        GameObject parentObject; //choose the parent to attach this root bar
        

        if (isTopFraction)
        {
            parentObject = fractions[fractions.Count - 1].transform.FindChildByName("Top").gameObject;
        }
        else if (isBottomFraction)
        {

            parentObject = fractions[fractions.Count - 1].transform.FindChildByName("Bottom").gameObject;
        }
        else
        {
            parentObject = gameObject;
        }
        rootBar = NGUITools.AddChild(parentObject, rootBarPrefab);
        rootBar.name = "RootBar";

        if (isBigRoot)
        {
            rootBar.name = "BigRootBar";
        }

        UITexture widget = rootBar.GetComponent<UITexture>();
        widget.depth = 8;
        widget.color = color;

        float h = rootBarHeight;

        if (isBigRoot)
        {
            h = height * 2f;
            // A big-root bar anchors to the last main-row element, matching AddBigRoot, which
            // always adds to the main row.
            widget.SetAnchor(objects[objects.Count - 1]);

            widget.bottomAnchor.target = parentObject.transform;
            widget.bottomAnchor.Set(0.5f + offsetBigRoot, -h / 2);
            widget.topAnchor.target = parentObject.transform;
            widget.topAnchor.Set(0.5f + offsetBigRoot, h / 2);

        }
        else
        {
            if (isTopFraction)
            {
                widget.SetAnchor(objectsFractionTop[objectsFractionTop.Count - 1]);
                widget.bottomAnchor.target = parentObject.transform;
                widget.bottomAnchor.Set(0.1f, 0f);
                widget.topAnchor.target = parentObject.transform;
                widget.topAnchor.Set(1f, 0f);

            }
            else if (isBottomFraction)
            {
                widget.SetAnchor(objectsFractionBottom[objectsFractionBottom.Count - 1]);
                widget.bottomAnchor.target = parentObject.transform;
                widget.bottomAnchor.Set(0f, 0f);
                widget.topAnchor.target = parentObject.transform;
                widget.topAnchor.Set(0.9f, 0f);
            }
            else
            {
                widget.SetAnchor(objects[objects.Count - 1]);
                widget.bottomAnchor.target = parentObject.transform;
                widget.bottomAnchor.Set(0.5f  + offsetRoot, -h / 2);
                widget.topAnchor.target = parentObject.transform;
                widget.topAnchor.Set(0.5f + offsetRoot, h / 2);
            }
        }
        
        // Relative 1 with offset -1 puts the edge one unit left of the target's right edge.
        widget.leftAnchor.Set(1, -1);
        widget.ResetAnchors();

    }

    /// <summary>
    /// Ends the bar for '&gt;' by pinning its right edge to the right edge of the last element on
    /// the active side, so the bar covers everything added since '&lt;'. It reads rootBar, so a
    /// '&lt;' must have run before.
    /// </summary>
    private void FinishRootBar(bool isTopFraction, bool isBottomFraction)
    {
        UITexture widget = rootBar.GetComponent<UITexture>();

        if (isTopFraction)
        {
            widget.rightAnchor.target = objectsFractionTop[objectsFractionTop.Count - 1].transform;
        }
        else if (isBottomFraction)
        {

            widget.rightAnchor.target = objectsFractionBottom[objectsFractionBottom.Count - 1].transform;
        }
        else
        {
            widget.rightAnchor.target = objects[objects.Count - 1].transform;
        }


        widget.rightAnchor.Set(1, 0);
        widget.ResetAnchors();
    }


    /// <summary>
    /// Turns tokens into widgets in one pass. Ordinary tokens collect in builder and become one
    /// label when a command token arrives or when the last token is ordinary; for example
    /// 'a','b','c' yields one label 'abc'. Most commands first flush pending text with the current
    /// script and fraction flags. Fractions are written '{' numerator '|' denominator '}', and
    /// roots as 'R' or 'S' followed by '&lt;' contents '&gt;'.
    /// </summary>
    private void ProcessTokens()
    {
        // Set and used within the same ordinary-token step.
        bool isLastToken = false;
        bool isSuperScripted = false;
        bool isSubscripted = false;
        bool isFractionTop = false;
        bool isFractionBottom = false;
        // Set by 'S' and used by the next '<', which then builds a big bar.
        bool isBigRoot = false;



        System.Text.StringBuilder builder = new System.Text.StringBuilder();

        int tokenCount = tokens.Count;

        for(int i = 0; i < tokenCount; i++)
        {

            if(tokens[i].Equals("R"))
            {

                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    // The script flags apply only to the run just flushed and are cleared after
                    // it.
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // An 'R' inside an open fraction side goes into that side; outside a fraction it
                // goes onto the main row.
                if (isFractionTop)
                {
                    AddRootToFraction(true, false);
                }
                else if (isFractionBottom)
                {
                    AddRootToFraction(false, true);
                }
                else
                {
                    AddRoot();
                }

            }
            else if (tokens[i].Equals("S"))
            {
                //Allow big roots
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }
                isBigRoot = true;

                AddBigRoot();
            }
            else if (tokens[i].Equals("<")) // Begin root bar
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // The fraction flags choose the bar's parent and anchor list, so '<' must come on
                // the same side as its root sign.
                BeginRootBar(isFractionTop, isFractionBottom,isBigRoot);
                // Cleared so a later '<' after a small root gets a normal bar.
                isBigRoot = false;
            }
            else if (tokens[i].Equals(">")) // End Root Bar
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // Pending text is flushed first, so it lies under the bar before the bar's right
                // edge is pinned.
                FinishRootBar(isFractionTop, isFractionBottom);
            }
            else if (tokens[i].Equals("("))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // '(' stays in the builder and becomes part of the next text run, so '(', 'x', ')'
                // gives the labels '(x' and ')'.
                builder.Append("(");
            }
            else if (tokens[i].Equals(")"))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                builder.Append(")");
                // ')' is emitted on its own at once with the current script flags, which are not
                // cleared afterwards.
                AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                builder.Length = 0;
            }
            else if (tokens[i].Equals("["))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                AddOpenParenthesis();
            }
            else if (tokens[i].Equals("]"))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                AddCloseParenthesis();
            }
            else if(tokens[i].Equals("{"))  // Let's replace all divisions by the Fraction's widget
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // Need to start a fraction
                isFractionTop = true;
                isFractionBottom = false;
                NewFraction();
            }
            else if(tokens[i].Equals("}"))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // Leaving the fraction sends later text back to the main row, where the fraction
                // is placed next.
                isFractionTop = false;
                isFractionBottom = false;

                DumpFraction();
            }
            else if (tokens[i].Equals("*"))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // '*' shows as a blank label, giving a gap rather than a symbol.
                AddLabel(" ", isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
            }
            else if (tokens[i].Equals("+"))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // '+' becomes three labels, space, plus and space, each chained after the last.
                AddLabel(" ", isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                AddLabel("+", isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                AddLabel(" ", isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
            }
            else if (tokens[i].Equals("^"))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                }
                // The builder is cleared and the flag set after the flush, so the flag marks the
                // next run, not the previous one. For 'x','^','2', 'x' is flushed plain, then '2'
                // is flushed as superscript when it arrives as the last token.
                builder.Length = 0;
                isSuperScripted = true;
            }
            else if(tokens[i].Equals("_"))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                }
                builder.Length = 0;
                // Works like '^', but marks the next run as subscript.
                isSubscripted = true;
            }
            else if (tokens[i].Equals("/"))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }
                // '/' is drawn inline as a slash label; stacked fractions use '{', '|' and '}'.
                AddLabel("/", isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                            }
            else if(tokens[i].Equals("|"))
            {
                // '|' only acts inside a numerator; anywhere else it is dropped and pending text
                // stays in the builder.
                if(isFractionTop)
                {
                    if (builder.Length > 0)
                    {
                        AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                        isSuperScripted = false;
                        isSubscripted = false;
                        builder.Length = 0;
                    }
                    isFractionTop = false;
                    isFractionBottom = true;
                }
            }
            else if (tokens[i].Equals("="))
            {
                if (builder.Length > 0)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                }

                // '=' gets the same spaced treatment as '+'.
                builder.Append("=");
                AddLabel(" ", isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                AddLabel(" ", isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                builder.Length = 0;

            }
            else
            {
                // Ordinary text. The last token is appended and flushed at once so the final run
                // becomes a label; earlier tokens only extend the current run.
                if (i == tokenCount - 1)
                {
                    builder.Append(tokens[i]);
                    isLastToken = true;
                }

                if (isLastToken)
                {
                    AddLabel(builder.ToString(), isSuperScripted, isSubscripted, isFractionTop, isFractionBottom);
                    isSuperScripted = false;
                    isSubscripted = false;
                    builder.Length = 0;
                    isLastToken = false;
                }
                else
                {
                    builder.Append(tokens[i]);
                }
            }

        }
       
    }
}
