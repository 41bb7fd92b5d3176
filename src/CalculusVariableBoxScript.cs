/*
 * Shows up to three variable labels, each built from a localized name, a value rounded to two
 * decimals and a localized unit, in an order that follows the text alignment setting.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CalculusVariableBoxScript : MonoBehaviour {

    public enum VariableCollections {
        HEPT_PENT,
        RHOMBUS,
        REVOLUTION,
        PRISM_PYRAMID,
        REGULAR,

        MAX_VARIABLECOLLECTIONS
    };

    const string languageSheet = "VariablesFormulas";

    GameObject[] varLabels;
    VariableCollections collection;
    float[] variables;


    void Awake() {

        // The three labels must exist as children named VariableLabel1 to VariableLabel3;
        // SetVariables fills them by index 0 to 2.
        varLabels = new GameObject[3]; varLabels[0] = transform.FindChildByName("VariableLabel1").gameObject; varLabels[1] = transform.FindChildByName("VariableLabel2").gameObject; varLabels[2] = transform.FindChildByName("VariableLabel3").gameObject;

    }


    /// <summary>
    /// Entries fill labels in the dictionary's enumeration order, and labels left over are hidden:
    /// two entries, one of 3.14159, show 3.14 on the first two labels and hide the third. Right
    /// alignment writes unit, value, " = ", name, the mirror of the Left order; under any other
    /// alignment a label is shown with its text unchanged.
    /// </summary>
    public void SetVariables(Dictionary<string, double> v) {
        int count = 0;
        foreach (KeyValuePair<string,double> entry in v) {
            varLabels[count].SetActive(true);
            if (AppPlayerPrefs.textAlignment == TextAlignment.Left) {
                varLabels[count].GetComponent<UILabel>().text = Language.Get(entry.Key, languageSheet) + " = " + Math.Round(entry.Value, 2).ToString() + Language.Get("cm", "Geometry_General");
            }
            else if (AppPlayerPrefs.textAlignment == TextAlignment.Right) {
                varLabels[count].GetComponent<UILabel>().text = Language.Get("cm", "Geometry_General") + Math.Round(entry.Value, 2).ToString() + " = " + Language.Get(entry.Key, languageSheet);
            }

            count++;
        }

        while (count < 3) { varLabels[count].SetActive(false); ++count; }
    }


}
