/*
 * Builds the scrollable description of the current geometry as a vertical chain of prefab boxes
 * under the scroll view: a title and definition, vertex, face and edge counts, then composition
 * and characteristic sections. Each add method parents a new box to the scroll view, anchors it
 * below the previous box or that box's TextLabel child, and returns it so the next box can chain
 * from it. setPanelDescription clears earlier boxes first, then stretches the scrollable widget
 * from the first box to the last and resets the scroll. Prefabs are reloaded on every clean, and
 * the "_AR" variants are used for any alignment other than Left.
 */
using UnityEngine;
using System.Collections.Generic;

public class PanelDescriptionScript : MonoBehaviour
{
    private string languageSheet = "Geometry_General"; //languages sheet name

    private string sectionBoxName = "SectionBox";
    private string contentBoxName = "ContentBox";
    private string compositionBoxName = "CompositionBox";
    private string characteristicBoxName = "CharacteristicBox";
    /// <summary>
    /// Suffix added to every prefab name whenever the text alignment is not Left.
    /// </summary>
    private string arabTermination = "_AR";
    /// <summary>
    /// Font size applied to content and characteristic labels.
    /// </summary>
    private const int fontSize = 31;
    private const int fontSizeSection = 42;
    private const int fontSizeCompositionName = 37;

    public GameObject scrollview;
    public UIWidget scrollable;

    /// <summary>
    /// Set by loadPrefabs; a resource that fails to load stays null and is only logged.
    /// </summary>
    private GameObject sectionBoxPrefab, contentBoxPrefab, compositionBoxPrefab, characteristicBoxPrefab;
    private GameObject parent;

    void Awake()
    {
        // All boxes become children of this object, and cleanPanelDescription removes them from it
        // again.
        parent = scrollview;
        loadPrefabs();
    }

    /// <summary>
    /// Each box is anchored to the previous one (lastBox), so the boxes must be added in display
    /// order; firstBox keeps the first box for the scroll area's top edge.
    /// </summary>
    public void setPanelDescription()
    {
        cleanPanelDescription();
        GameObject firstBox, lastBox;
        // All data comes from the global current geometry; nothing is passed in.
        Geometry geometry = GeometryVisorActivity.instance.currentGeometry.geometry;

        Composition composition = geometry.Compositions;
        // Cast with as, so the collection must really be a List<Characteristic> for the Count
        // check below.
        List<Characteristic> characteristics = geometry.Characteristics as List<Characteristic>;

        //Definition section
        lastBox = firstBox = addSectionBox(Language.Get(GeometryVisorActivity.instance.currentGeometry.geometry.id, "GeometryNames"), parent, true);
        // The definition box hangs below the title section box created on the line above, which is
        // also kept as firstBox.
        lastBox = addContentBox(GeometryVisorActivity.instance.currentGeometry.geometry.Definition, lastBox);
        
        //Features
        if (AppPlayerPrefs.textAlignment == TextAlignment.Left)
        {
            // Left alignment puts the label first: with 8 vertices the line is "- " + the
            // localized vertices word + ": 8". An alignment other than Left or Right adds no count
            // lines at all.
            string vertices = Language.Get("vertices", languageSheet) + ": " + geometry.verticesNumber.ToString();
            // Polyhedra use the "faces" key; every other family uses "surfaces".
            string faces = Language.Get(geometry.family == Geometry.Family.POLYHEDRON ? "faces" : "surfaces", languageSheet) + ": " + geometry.facesNumber.ToString();
            string edges = Language.Get("edges", languageSheet) + ": " + geometry.edgesNumber.ToString();
            lastBox = addContentBox("- " + vertices, lastBox);
            lastBox = addContentBox("- " + faces, lastBox);
            lastBox = addContentBox("- " + edges, lastBox);
        }
        else if (AppPlayerPrefs.textAlignment == TextAlignment.Right)
        {
            //Features
            string vertices = geometry.verticesNumber.ToString() + " :" + Language.Get("vertices", languageSheet);
            // Right alignment mirrors the order, number first and dash last: 8 vertices gives "8
            // :" + the localized word + " -".
            string faces = geometry.facesNumber.ToString() + " :" + Language.Get(geometry.family == Geometry.Family.POLYHEDRON ? "faces" : "surfaces", languageSheet);
            string edges = geometry.edgesNumber.ToString() + " :" + Language.Get("edges", languageSheet);
            lastBox = addContentBox(vertices + " -", lastBox);
            lastBox = addContentBox( faces + " -" , lastBox);
            lastBox = addContentBox(edges + " -", lastBox);
        }

        //Composition section
        lastBox = addSectionBox(Language.Get("composition", languageSheet), lastBox, false);
        // isFirst makes the first composition box anchor to the section box itself; later boxes
        // anchor to the previous box's TextLabel.
        bool isFirst = true;
        foreach (KeyValuePair<string, string> entry in composition.getElements())
        {
            lastBox = addCompositionBox(entry.Key, entry.Value, lastBox, isFirst);
            isFirst = false;
        }

        //Characteristic section
        lastBox = addSectionBox(Language.Get("characteristics", languageSheet), lastBox, false);
        // With no characteristics the section header is still added and becomes lastBox.
        if (characteristics.Count > 0)
        {
            isFirst = true;
            foreach (Characteristic characteristic in characteristics)
            {
                // The test amounts to skipping any characteristic whose id has a group entry
                // containing "*"; ids with no entry are always shown.
                if (!GeometryData.characteristicGroups.ContainsKey(characteristic.id) || (GeometryData.characteristicGroups.ContainsKey(characteristic.id) && !GeometryData.characteristicGroups[characteristic.id].Contains("*")))
                {
                    lastBox = addCharacteristicBox(characteristic, lastBox, isFirst);
                    isFirst = false;
                }
            }
        }

        // The scrollable widget's top follows the first box's top edge (relative 1) and its bottom
        // the last box's bottom edge, so its height spans every box, while left and right span the
        // scroll view.
        scrollable.topAnchor.target = firstBox.transform;
        scrollable.topAnchor.Set(1, 0);
        scrollable.bottomAnchor.target = lastBox.transform;
        scrollable.bottomAnchor.Set(0, 0);
        scrollable.leftAnchor.target = scrollview.transform;
        scrollable.leftAnchor.Set(0, 0);
        scrollable.rightAnchor.target = scrollview.transform;
        scrollable.rightAnchor.Set(1, 0);
        scrollable.ResetAnchors();
        // Reset after re-anchoring so the view starts at the top of the rebuilt content.
        scrollview.GetComponent<UIScrollView>().ResetPosition();
    }

    public void cleanPanelDescription()
    {
        scrollview.GetComponent<UIScrollView>().ResetPosition();
        // Reloading here means an alignment change made since Awake takes effect on the next
        // build.
        loadPrefabs();
        // The count is a snapshot, one pass per original child. A kept child advances j; a removed
        // one is detached, so the next child slides into index j. Example: [Scrollbar, Box, Box,
        // ScrollableBackground] keeps index 0, removes both boxes from index 1, then keeps the
        // background that has moved to index 1, in four passes.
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
                // Destroy only takes effect at the end of the frame, so detaching first is what
                // shifts the next child into index j; without it GetChild(j) would return the same
                // child again.
                objToDelete.parent = null;
                Destroy(objToDelete.gameObject);
            }
            childCount = childCount - 1;
        }
        scrollview.GetComponent<UIScrollView>().ResetPosition();
    }

    private void loadPrefabs()
    {
        if (AppPlayerPrefs.textAlignment == TextAlignment.Left)
        {
            sectionBoxPrefab = Resources.Load(sectionBoxName) as GameObject;
            contentBoxPrefab = Resources.Load(contentBoxName) as GameObject;
            compositionBoxPrefab = Resources.Load(compositionBoxName) as GameObject;
            characteristicBoxPrefab = Resources.Load(characteristicBoxName) as GameObject;
        }
        else
        {
            sectionBoxPrefab = Resources.Load(sectionBoxName + arabTermination) as GameObject;
            contentBoxPrefab = Resources.Load(contentBoxName + arabTermination) as GameObject;
            compositionBoxPrefab = Resources.Load(compositionBoxName + arabTermination) as GameObject;
            characteristicBoxPrefab = Resources.Load(characteristicBoxName + arabTermination) as GameObject;
        }
        // Only logs; the build methods still use whatever did load.
        if (sectionBoxPrefab == null || contentBoxPrefab == null || compositionBoxPrefab == null || characteristicBoxPrefab == null)
        {
            Debug.LogError("Couldn't load a prefab for PanelCharacteristic in LearnMenu");
        }
    }

    /// <summary>
    /// The first section box anchors left and right across the target, and its bottom anchor is set
    /// and then cleared, so vertically it keeps the prefab's placement. Later boxes stretch across
    /// the previous box and sit under its TextLabel, top 40 below the label's bottom and bottom 100
    /// below (-40 + -60).
    /// </summary>
    private GameObject addSectionBox(string text, GameObject topAnchor, bool isFirst)
    {
        GameObject sectionBox = NGUITools.AddChild(parent, sectionBoxPrefab);
        sectionBox.name = "SectionBox";
        UILabel textLabel = sectionBox.GetComponentInChildren<UILabel>();
        textLabel.text = text;
        
        float textOffset = -40f;
        float fullOffset = -60f;
        UIWidget widget = sectionBox.GetComponent<UIWidget>();

        widget.CreatePanel();
        if (isFirst)
        {
            widget.leftAnchor.target = topAnchor.transform;
            widget.leftAnchor.Set(0, 0);
            widget.rightAnchor.target = topAnchor.transform;
            widget.rightAnchor.Set(1, 0);
            widget.topAnchor.target = null;
            widget.bottomAnchor.target = topAnchor.transform;
            widget.bottomAnchor.Set(1, fullOffset);
            widget.bottomAnchor.target = null;
        }
        else
        {
            widget.SetAnchor(topAnchor, 0, 0, 0, 0);
            widget.topAnchor.target = Extensions.FindChildByName(topAnchor.transform, "TextLabel").transform;
            widget.topAnchor.Set(0, textOffset);
            widget.bottomAnchor.target = Extensions.FindChildByName(topAnchor.transform, "TextLabel").transform;
            widget.bottomAnchor.Set(0, textOffset + fullOffset);
        }
        // Resetting and then updating the anchors applies the new targets at once, so the next box
        // can anchor to this box's computed position in the same call.
        widget.ResetAnchors();
        widget.UpdateAnchors();
        return sectionBox;
    }

    /// <summary>
    /// Spans the parent's width, with its top at the previous box's bottom and its bottom tied to
    /// its own TextLabel, so the label sets the box's height.
    /// </summary>
    private GameObject addContentBox(string text, GameObject topAnchor)
    {
        GameObject contentBox = NGUITools.AddChild(parent, contentBoxPrefab);
        contentBox.name = "ContentBox";
        contentBox.transform.localScale = new Vector3(1f, 1f);
        UILabel textLabel = contentBox.GetComponentInChildren<UILabel>();
        UIWidget widget = contentBox.GetComponent<UIWidget>();
        widget.CreatePanel();
        textLabel.fontSize = fontSize;
        widget.SetAnchor(parent, 0, 0, 0, 0);
        widget.topAnchor.target = topAnchor.transform;
        widget.topAnchor.Set(0, 0);
        widget.bottomAnchor.target = Extensions.FindChildByName(contentBox.transform, "TextLabel").transform;
        widget.ResetAnchors();
        widget.UpdateAnchors();

        textLabel.text = text;

        return contentBox;
    }

    /// <summary>
    /// The name is shown upper-cased, and CompositionBoxScript rebuilds the localized text from
    /// both strings. The first box sits under the section box itself, and later boxes under the
    /// previous box's TextLabel.
    /// </summary>
    private GameObject addCompositionBox(string name, string description, GameObject topAnchor, bool isFirst)
    {
        GameObject compositionBox = NGUITools.AddChild(parent, compositionBoxPrefab);
        compositionBox.name = "CompositionBox";
        
        CompositionBoxScript script = compositionBox.GetComponent<CompositionBoxScript>();
        script.nameText = name.ToUpper();
        script.descriptionText = description;
        script.refreshLocalization();
        UIWidget widget = compositionBox.GetComponent<UIWidget>();
        widget.CreatePanel();
        widget.SetAnchor(topAnchor, 0, 0, 0, 0);
        if (!isFirst)
        {
            widget.topAnchor.target = Extensions.FindChildByName(topAnchor.transform, "TextLabel").transform;
            widget.bottomAnchor.target = Extensions.FindChildByName(topAnchor.transform, "TextLabel").transform;
        }
        widget.topAnchor.Set(0, 0);
        // The bottom anchor is retargeted to this box's own label, so only the top stays tied to
        // the box above.
        widget.bottomAnchor.target = Extensions.FindChildByName(compositionBox.transform, "TextLabel").transform;
        widget.bottomAnchor.Set(0, 0);
        widget.ResetAnchors();
        widget.UpdateAnchors();
        return compositionBox;
    }

    /// <summary>
    /// A dash is put before or after the text according to alignment; for any other alignment the
    /// label keeps the prefab's text.
    /// </summary>
    private GameObject addCharacteristicBox(Characteristic chara, GameObject topAnchor, bool isFirst)
    {
        GameObject characteristicBox = NGUITools.AddChild(parent, characteristicBoxPrefab);
        characteristicBox.name = "CharacteristicBox";
        UILabel textLabel = characteristicBox.GetComponentInChildren<UILabel>();
        textLabel.fontSize = fontSize;
        if (AppPlayerPrefs.textAlignment == TextAlignment.Left)
            textLabel.text = "- " + chara.Text;
        else if (AppPlayerPrefs.textAlignment == TextAlignment.Right)
            textLabel.text = chara.Text + " -";


        // Later boxes: top 10 above the previous TextLabel's bottom and bottom 10 below it (10 +
        // -20). The first box: top 10 and bottom 30 below the whole previous box (-10, -10 + -20).
        float topOffset = 5 * 2f;
        float firstOffset = -5 * 2f;
        float fullOffset = -5 * 4f;
        UIWidget widget = characteristicBox.GetComponent<UIWidget>();
        widget.CreatePanel();
        widget.SetAnchor(topAnchor, 0, 0, 0, 0);
        if (!isFirst)
        {
            widget.topAnchor.target = Extensions.FindChildByName(topAnchor.transform, "TextLabel").transform;
            widget.bottomAnchor.target = Extensions.FindChildByName(topAnchor.transform, "TextLabel").transform;
            widget.topAnchor.Set(0, topOffset);
            widget.bottomAnchor.Set(0, topOffset + fullOffset);
        }
        else
        {
            widget.topAnchor.Set(0, firstOffset);
            widget.bottomAnchor.Set(0, firstOffset + fullOffset);
        }
        widget.ResetAnchors();
        widget.UpdateAnchors();
        return characteristicBox;
    }
}
