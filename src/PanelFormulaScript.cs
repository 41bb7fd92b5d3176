/*
 * Builds the formula panel for the current geometry as a chain of boxes under the scroll view: the
 * selected faces with each face's area formulas and their combined area, then the figure's area
 * and volume, then a legend of variables. Formula text is turned into tokens by FormulaUtils and
 * shown in FormulaLabelWidget boxes, and text containing "{" gets the larger fraction offsets.
 * Longer formulas travel as ';'-separated pieces, and each piece becomes its own box.
 * cleanPanelFormula removes every box except the background and scrollbar, and setPanelFormula
 * ends by stretching the scrollable widget from the first box to the last.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class PanelFormulaScript : MonoBehaviour
{
    private const string languageSheet = "Geometry_General";
    private const string languageSheetVariables = "VariablesFormulas";
    /// <summary>
    /// Prefix added to a legend key to get the key of its symbol in the variables sheet.
    /// </summary>
    private const string formulaText = "formula_";

    private const string sectionBoxName = "SectionBox";
    private const string contentBoxName = "ContentBox";
    private const string formulaBoxName = "FormulaBox";
    private const string formulaContentBoxName = "FormulaContentBox";
    private const string arabTermination = "_AR";

    private const int fontSize = 31;
    /// <summary>
    /// Size used for every formula label; plain content labels use fontSize.
    /// </summary>
    private const int fontSizeFormula = 26;
    private const int fontSizeSection = 37;

    public GameObject scrollview;
    public UIWidget scrollable;
    
    private GameObject sectionBoxPrefab, contentBoxPrefab, formulaBoxPrefab, formulaContentBoxPrefab;
    private GameObject parent;

    void Awake()
    {
        parent = scrollview;
        loadPrefabs();
    }

    private void loadPrefabs()
    {
        if (AppPlayerPrefs.textAlignment == TextAlignment.Left)
        {
            sectionBoxPrefab = Resources.Load(sectionBoxName) as GameObject;
            contentBoxPrefab = Resources.Load(contentBoxName) as GameObject;
            formulaBoxPrefab = Resources.Load(formulaBoxName) as GameObject;
            formulaContentBoxPrefab = Resources.Load(formulaContentBoxName) as GameObject;
        }
        else
        {
            // These literals are the Left names plus "_AR", so renaming a prefab means changing
            // both branches.
            sectionBoxPrefab = Resources.Load("SectionBox_AR") as GameObject;
            contentBoxPrefab = Resources.Load("ContentBox_AR") as GameObject;
            formulaBoxPrefab = Resources.Load("FormulaBox_AR") as GameObject;
            formulaContentBoxPrefab = Resources.Load("FormulaContentBox_AR") as GameObject;
        }
        if (sectionBoxPrefab == null || contentBoxPrefab == null || formulaBoxPrefab == null || formulaContentBoxPrefab == null)
        {
            // Only logs; the build methods still use whatever did load.
            Debug.LogError("Couldn't load a prefab for PanelDescription in LearnMenu");
        }
    }

    public void setPanelFormula()
    {
        cleanPanelFormula();        
        string A = "A=";
        string V = "V=";

        string _volumeFormulaDraw = GeometryVisorActivity.instance.currentGeometry.geometry.volumeFormulaDraw; 
        // The selected faces are collapsed into a count per distinct face; ProcessCollapsedFaces
        // uses the count as a multiplier.
        Dictionary<Face, int> _facesSelected = GeometryVisorActivity.instance.currentGeometry.getSelectedFacesCollapsed();
        string _areaFormulaDraw =  GeometryVisorActivity.instance.currentGeometry.geometry.areaFormulaDraw;  
        string[] legenda = GeometryVisorActivity.instance.currentGeometry.geometry.legend;
        
        string id = GeometryVisorActivity.instance.currentGeometry.geometry.id;
        bool hasProjecao1 = false;
        // For ids geo1 to geo5 hasProjecao1 is set, and below it forces every face label to
        // formula_F.
        if (id.Equals("geo1") || id == "geo2" || id == "geo3" || id == "geo4" || id == "geo5")
        {
            hasProjecao1 = true;
        }        

        // The title box anchors only horizontally to the scroll view; it starts both firstBox and
        // lastBox.
        GameObject firstBox, lastBox = firstBox = addSectionBox(Language.Get("selected_faces", languageSheet), parent, true);
        
        // An empty selection shows the "none" text.
        if (_facesSelected.Count > 0)
        {
            bool hasFormulas = false;
            foreach (KeyValuePair<Face, int> entry in _facesSelected)
            {
                // Faces with an empty areaFormulaEval are skipped entirely; if every face is
                // skipped, hasFormulas stays false and "none" is shown.
                if (!entry.Key.areaFormulaEval.Equals(string.Empty))
                {
                    hasFormulas = true;
                    lastBox = addContentBox(Language.Get(entry.Key.id, "FaceNames"), lastBox);

                    string areaLabel = string.Empty;
                    // The first matching flag wins: base gives B, lateral or lateral2 gives L,
                    // anything else F.
                    if (entry.Key.isBase) areaLabel = "formula_B";
                    else if (entry.Key.isLateral) areaLabel = "formula_L";
                    else if (entry.Key.isLateral2) areaLabel = "formula_L";
                    else areaLabel = "formula_F";
                    if (hasProjecao1)
                    {
                        areaLabel = "formula_F";
                    }

                    // One formula box per drawn step, each prefixed with the same localized label.
                    foreach (string area in entry.Key.areaFormulaDraw)
                    {
                        lastBox = addFormulaBox(Language.Get(areaLabel, languageSheetVariables) + " = " + area, lastBox);
                    }
                }
            }
            if (hasFormulas)
            {
                //Area subTitle
                lastBox = addContentBox(Language.Get("area_of_faces", languageSheet), lastBox);
                // The joined sum marks break points with ';', and each piece after a break starts
                // with "+". A piece whose first non-space character is '+' continues the line and
                // gets no "A=". Example: "2*(a*b) +;+ (c) " splits into "2*(a*b) +", shown as
                // "A=2*(a*b) +", and "+ (c) ", shown as is.
                string area = ProcessCollapsedFaces(_facesSelected, false);
                string[] faces_tmp = area.Split(';');
                for (int i = 0; i < faces_tmp.Length; i++) {
                    // Each piece must hold a non-space character, since index 0 is read after the
                    // spaces are removed.
                    if (faces_tmp[i].Replace(" ", string.Empty)[0].Equals('+')) {
                        lastBox = addFormulaBox(faces_tmp[i], lastBox);
                    }
                    else {
                        lastBox = addFormulaBox(A + faces_tmp[i], lastBox);
                    }
                }                
            }
            else
            {
                lastBox = addContentBox(Language.Get("none", languageSheet), lastBox);
            }
        }
        else
        {
            lastBox = addContentBox(Language.Get("none", languageSheet), lastBox);
        }
        //Area Section
        if (!_areaFormulaDraw.Equals(string.Empty))
        {
            // Only figures with an area formula get this section, and the same continuation rule
            // for '+' applies.
            lastBox = addSectionBox(Language.Get("area", languageSheet), lastBox, false);
            lastBox = addContentBox(Language.Get("area_of_figure", languageSheet), lastBox);
            string[] area_tmp = _areaFormulaDraw.Split(';');
            for (int i = 0; i < area_tmp.Length; i++)
            {
                if (area_tmp[i].Replace(" ", string.Empty)[0].Equals('+'))
                {
                    lastBox = addFormulaBox(area_tmp[i], lastBox);
                }
                else
                {
                    lastBox = addFormulaBox(A + area_tmp[i], lastBox);
                }
            }            
        }
        //Volume Section
        if (!_volumeFormulaDraw.Equals(string.Empty))
        {
            lastBox = addSectionBox(Language.Get("volume", languageSheet), lastBox, false);
            lastBox = addContentBox(Language.Get("volume_of_figure", languageSheet), lastBox);
            // Every volume piece gets "V=", even one that starts with '+'.
            string[] volume_tmp = _volumeFormulaDraw.Split(';');
            for (int i = 0; i < volume_tmp.Length; i++)
                lastBox = addFormulaBox(V + volume_tmp[i], lastBox);
        }

        //Legend Section

        lastBox = addSectionBox(Language.Get("legend", languageSheet), lastBox, false);
        // The legend header is added even when the legend is null. isFirst is passed as both
        // isFirstFormula and isAfterSection, so the first entry sits 20 below the section's
        // TextLabel and later entries directly under the previous entry's label.
        if (legenda != null)
        {
            bool isFirst = true;
            foreach (var legendEntry in legenda)
            {
                lastBox = addFormulaContentBox(Language.Get(formulaText + legendEntry, languageSheetVariables), ": " + Language.Get(legendEntry, languageSheetVariables), lastBox, false, isFirst, isFirst);
                isFirst = false;
            }
        }

        // Same stretch as the description panel, without a scroll reset afterwards.
        scrollable.topAnchor.target = firstBox.transform;
        scrollable.topAnchor.Set(1, 0);
        scrollable.bottomAnchor.target = lastBox.transform;
        scrollable.bottomAnchor.Set(0, 0);
        scrollable.leftAnchor.target = scrollview.transform;
        scrollable.leftAnchor.Set(0, 0);
        scrollable.rightAnchor.target = scrollview.transform;
        scrollable.rightAnchor.Set(1, 0);
        scrollable.ResetAnchors();
    }

    /// <summary>
    /// Runs CheckFractions on each given label; an empty array does nothing.
    /// </summary>
    public void CheckFractionsFormulas(FormulaLabelWidget[] formulas)
    {
        foreach (FormulaLabelWidget label in formulas)
            label.CheckFractions();
    }

    public void cleanPanelFormula()
    {
        loadPrefabs();
        // Same removal loop as the description panel: one pass per original child, kept children
        // (background and scrollbar) advance j, and removed ones are detached so the next child
        // shifts into index j.
        int childCount = parent.transform.childCount;
        int j = 0;
        while (childCount > 0)
        {
            Transform objToDelete = parent.transform.GetChild(j);
            if (objToDelete.name.Equals("ScrollableBackground") || objToDelete.name.Equals("Scrollbar"))
            {
                j = j + 1;
            }
            else
            {
                // Destroy takes effect at the end of the frame, so detaching is what takes the
                // child out of index j right away.
                objToDelete.parent = null;
                Destroy(objToDelete.gameObject);
            }
            childCount = childCount - 1;
        }
    }

    /// <summary>
    /// Joins the last drawn formula of each face that has an area formula into one sum. The
    /// collapsed count becomes a "n*" prefix when above 1, and square brackets replace round ones
    /// when the formula contains "{". Example {a*b: 2, c: 1}: "2*(a*b" is 6 characters, not over
    /// 11, so " + " follows, and the last face ends with ") ", giving "2*(a*b) + (c) ". Once the
    /// whole builder passes 11 characters, each later join becomes ") +;+ ", which the caller
    /// splits into a new line.
    /// </summary>
    private string ProcessCollapsedFaces(Dictionary<Face, int> dict, bool returnOnlyVariables = false)
    {
        StringBuilder builder = new StringBuilder();

        // Only the faces with an area formula are joined, so only they are counted.
        int count = dict.Count(entry => !entry.Key.areaFormulaEval.Equals(string.Empty));
        foreach (KeyValuePair<Face, int> entry in dict)
        {
            if (!entry.Key.areaFormulaEval.Equals(string.Empty))
            {
                int faceLevels = entry.Key.areaFormulaDraw.Count;
                // areaFormulaDraw must not be empty, since its last step is read.
                string val = entry.Key.areaFormulaDraw[faceLevels - 1].ToString();
                string open = "(";
                string close = ")";
                if (val.Contains("{"))
                {
                    open = "[";
                    close = "]";
                }
                if (entry.Value > 1)
                {
                    builder.Append(entry.Value.ToString());
                    builder.Append("*");
                }
                builder.Append(open); //abre parenteses
                // With returnOnlyVariables the face's variables replace the formula, but the
                // bracket style is still chosen from the formula.
                if (returnOnlyVariables)
                    builder.Append(entry.Key.variables);
                else
                    builder.Append(val);
                if (count <= 1)
                    builder.Append(close + " ");
                else if (builder.Length > 11)
                    builder.Append(close + " +;+ ");
                else                    
                    builder.Append(close + " + ");
                count--;
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Same layout as the description panel's content box, but the text and font size are set
    /// before anchoring.
    /// </summary>
    private GameObject addContentBox(string text, GameObject topAnchor)
    {
        GameObject contentBox = NGUITools.AddChild(parent, contentBoxPrefab);
        contentBox.name = contentBoxName;
        contentBox.transform.localScale = new Vector3(1f, 1f);
        UILabel textLabel = contentBox.GetComponentInChildren<UILabel>();
        textLabel.text = text;
        textLabel.fontSize = fontSize;
        UIWidget widget = contentBox.GetComponent<UIWidget>();
        widget.CreatePanel();
        widget.SetAnchor(parent, 0, 0, 0, 0);
        widget.topAnchor.target = topAnchor.transform;
        widget.topAnchor.Set(0, 0);
        widget.bottomAnchor.target = Extensions.FindChildByName(contentBox.transform, "TextLabel").transform;
        widget.ResetAnchors();
        widget.UpdateAnchors();
        return contentBox;
    }

    /// <summary>
    /// The first section box anchors only left and right, with top and bottom targets cleared, so
    /// vertically it keeps the prefab's placement. Later boxes sit under the previous TextLabel,
    /// top 30 below and bottom 90 below (-30 + -60).
    /// </summary>
    private GameObject addSectionBox(string text, GameObject topAnchor, bool isFirst)
    {
        GameObject sectionBox = NGUITools.AddChild(parent, sectionBoxPrefab);
        sectionBox.GetComponent<UIWidget>().CreatePanel();
        sectionBox.name = sectionBoxName;
        UILabel textLabel = sectionBox.GetComponentInChildren<UILabel>();
        textLabel.text = text;
        textLabel.fontSize = fontSizeSection;
        float firstOffset = -30f;
        float fullOffset = -60f;
        UIWidget widget = sectionBox.GetComponent<UIWidget>();
        if (isFirst)
        {
            widget.leftAnchor.target = topAnchor.transform;
            widget.leftAnchor.Set(0, 0);
            widget.rightAnchor.target = topAnchor.transform;
            widget.rightAnchor.Set(1, 0);
            widget.topAnchor.target = null;
            widget.bottomAnchor.target = null;
        }
        else
        {
            widget.SetAnchor(topAnchor, 0, 0, 0, 0);
            widget.topAnchor.target = Extensions.FindChildByName(topAnchor.transform, "TextLabel").transform;
            widget.topAnchor.Set(0, firstOffset);
            widget.bottomAnchor.target = Extensions.FindChildByName(topAnchor.transform, "TextLabel").transform;
            widget.bottomAnchor.Set(0, firstOffset + fullOffset);
        }
        widget.ResetAnchors();
        widget.UpdateAnchors();
        return sectionBox;
    }

    /// <summary>
    /// All four anchors follow the previous box's TextLabel. A plain formula spans from that
    /// label's bottom to 60 below it; one containing "{" starts 30 below and ends 80 below.
    /// </summary>
    private GameObject addFormulaBox(string formula, GameObject topAnchor)
    {
        GameObject formulaBox = NGUITools.AddChild(parent, formulaBoxPrefab);
        formulaBox.name = formulaBoxName; 
        formulaBox.transform.localScale = new Vector3(1f, 1f);
        FormulaLabelWidget widget = formulaBox.GetComponent<FormulaLabelWidget>();
        widget.SetFont(FormulaLabelWidget.FontType.OPENSANS_REGULAR);
        widget.fontSize = fontSizeFormula;
        widget.SetColor(new Color32(0, 65, 127, 255));
        FormulaUtils util = new FormulaUtils();
        widget.SetTokens(util.GetTokensFromExpression(formula, false));

        float fractionFirstOffset = -60 * 1f;
        float fractionDistOffset = -80 * 1f;
        float distOffset = -30 * 1f;

        UIWidget uiWidget = formulaBox.GetComponent<UIWidget>();
        uiWidget.CreatePanel();
        uiWidget.SetAnchor(topAnchor, 0, 0, 0, 0);
        uiWidget.SetAnchor(Extensions.FindChildByName(topAnchor.transform, "TextLabel"));
        uiWidget.topAnchor.Set(0, 0);
        uiWidget.leftAnchor.Set(0, 0);

        if (formula.Contains("{"))
        {
            uiWidget.topAnchor.Set(0, distOffset);
            uiWidget.bottomAnchor.Set(0, fractionDistOffset);
        }
        else
            uiWidget.bottomAnchor.Set(0, fractionFirstOffset);
        
        uiWidget.rightAnchor.Set(1, 0);
        uiWidget.ResetAnchors();
        uiWidget.UpdateAnchors();
        return formulaBox;
    }

    /// <summary>
    /// The light font is set first and replaced by the regular one unless isLight. Three
    /// placements: first and after a section, 20 below the section's TextLabel with a base bottom
    /// of -60; first but not after a section, anchored to the whole previous box with a left offset
    /// of 30; otherwise directly under the previous TextLabel. A formula containing "{" adds -20 to
    /// the bottom, so a later plain entry spans 0 to -40 and an after-section entry with "{" spans
    /// -20 to -80.
    /// </summary>
    private GameObject addFormulaContentBox(string formula, string content, GameObject topAnchor, bool isLight, bool isFirstFormula = false, bool isAfterSection = false)
    {
        GameObject formulaContentBox = NGUITools.AddChild(parent, formulaContentBoxPrefab);
        formulaContentBox.GetComponent<UIWidget>().CreatePanel();
        formulaContentBox.name = formulaContentBoxName; 
        formulaContentBox.transform.localScale = new Vector3(1f, 1f);
        FormulaLabelWidget widget = formulaContentBox.GetComponentInChildren<FormulaLabelWidget>();
        widget.SetFont(FormulaLabelWidget.FontType.OPENSANS_LIGHT);
        if (!isLight)
            widget.SetFont(FormulaLabelWidget.FontType.OPENSANS_REGULAR);
        widget.fontSize = fontSizeFormula;
        widget.SetColor(new Color32(0, 65, 127, 255));
        FormulaUtils util = new FormulaUtils();
        widget.SetTokens(util.GetTokensFromExpression(formula, false));
        UILabel textLabel = Extensions.FindChildByName(formulaContentBox.transform, "ContentLabel").GetComponent<UILabel>();
        textLabel.fontSize = fontSize;
        textLabel.text = content;

        float firstOffset = 30f;
        float afterSectionOffset = -20f;
        float fractionFirstOffset = -40f;
        float fractionSecondOffset = -20f;

        UIWidget uiWidget = formulaContentBox.GetComponent<UIWidget>();
        uiWidget.SetAnchor(topAnchor, 0, 0, 0, 0);
        if (isFirstFormula)
        {
            if (isAfterSection)
            {
                uiWidget.SetAnchor(Extensions.FindChildByName(topAnchor.transform, "TextLabel"));
                uiWidget.topAnchor.Set(0, afterSectionOffset);
                uiWidget.leftAnchor.Set(0, 0);
                fractionFirstOffset = -60f;
            }
            else
                uiWidget.leftAnchor.Set(0, firstOffset);
        }
        else
        {
            uiWidget.SetAnchor(Extensions.FindChildByName(topAnchor.transform, "TextLabel"));
            uiWidget.leftAnchor.Set(0, 0);
            uiWidget.topAnchor.Set(0, 0);
        }
        if (formula.Contains("{"))
        {
            uiWidget.bottomAnchor.Set(0, fractionFirstOffset + fractionSecondOffset);
        }
        else            
            uiWidget.bottomAnchor.Set(0, fractionFirstOffset);
        uiWidget.rightAnchor.Set(1, 0);
        uiWidget.ResetAnchors();
        uiWidget.UpdateAnchors();
        return formulaContentBox;
    }
}
