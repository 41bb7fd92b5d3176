/*
 * Shows a list of characteristic keys one at a time with previous and next arrows, looking up each
 * key's display text in GeometryData.characteristics. currentChar indexes the shown key. Every
 * change to the list or the index rewrites the label and calls UpdateArrowLogic so the arrows
 * match the new position. Items can be added, removed by value or taken from the current position.
 * SetCorrectness narrows the list to the correct keys and disables the label's collider until
 * resetChars turns it back on.
 */
using System.Collections.Generic;
using UnityEngine;

public class TFCharBoxScript : MonoBehaviour {

    UILabel currentCharLabel;
    UILabel noticeLabel;

    List<string> chars;
    int currentChar;

    GameObject previousButton;
    GameObject nextButton;

    void Awake() {

        currentCharLabel = transform.FindChildByName("CurrentCharLabel").GetComponent<UILabel>();
        noticeLabel = transform.FindChildByName("NoticeLabel").GetComponent<UILabel>();
        HideIncorrectMessage();

        previousButton = transform.FindChildByName("PreviousButton").gameObject;
        nextButton = transform.FindChildByName("NextButton").gameObject;

        // Starts empty; SetChars later replaces it with the caller's own list instance.
        chars = new List<string>();
        currentChar = 0;


        transform.FindChildByName("CurrentCharLabel").GetComponent<BoxCollider>().enabled = true;
    }


    public void resetChars () {
        transform.FindChildByName("CurrentCharLabel").GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// The list is kept by reference, so later Add and Remove calls here also change the caller's
    /// list.
    /// </summary>
    public void SetChars(List<string> to) {
        chars = to;
        currentChar = 0;

        if (chars.Count == 0) {
            currentCharLabel.text = string.Empty;
        }
        else {
            currentCharLabel.text = GeometryData.characteristics[chars[currentChar]].Text;
        }

        UpdateArrowLogic();
    }

    /// <summary>
    /// The index is left alone, so the shown item changes only when the list was empty, where index
    /// 0 becomes the new item.
    /// </summary>
    public void AddChar(string which) {
        chars.Add(which);

        currentCharLabel.text = GeometryData.characteristics[chars[currentChar]].Text;
        UpdateArrowLogic();
    }


    /// <summary>
    /// Removes the first equal string. If the index now points past the end it jumps back to 0, not
    /// to the last item: with three items shown at index 2, removing one leaves a count of 2 and
    /// the view returns to the first item.
    /// </summary>
    public void RemoveChar(string which) {
        chars.Remove(which);

        if (currentChar > chars.Count - 1) { currentChar = 0; }

        if (chars.Count == 0) {
            currentCharLabel.text = string.Empty;
        }
        else {
            currentCharLabel.text = GeometryData.characteristics[chars[currentChar]].Text;
        }
        UpdateArrowLogic();
    }


    /// <summary>
    /// Removes the item shown and returns it. Taking the last remaining item leaves the list empty
    /// and the label blank.
    /// </summary>
    public string GetCurrentChar() {
        // List.Remove drops the first equal string, which is the shown one unless an identical key
        // comes earlier.
        string retString = chars[currentChar];
        chars.Remove(retString);

        if (currentChar > chars.Count - 1) { currentChar = 0; }

        if (chars.Count == 0) {
            currentCharLabel.text = string.Empty;
        }
        else {
            currentCharLabel.text = GeometryData.characteristics[chars[currentChar]].Text;
        }

        UpdateArrowLogic();
        return retString;
    }

    /// <summary>
    /// Stops at the last item. On an empty list the next arrow is hidden, so it is not called.
    /// </summary>
    public void NextChar() {
        currentChar++;

        if (currentChar > chars.Count - 1) {
            currentChar--;
        }

        currentCharLabel.text = GeometryData.characteristics[chars[currentChar]].Text;
        UpdateArrowLogic();
    }


    /// <summary>
    /// Clamps at 0, so a call at the first item leaves the view unchanged.
    /// </summary>
    public void PreviousChar() {
        currentChar--;

        if (currentChar < 0) {
            currentChar = 0;
        }

        currentCharLabel.text = GeometryData.characteristics[chars[currentChar]].Text;
        UpdateArrowLogic();
    }


    public void ShowIncorrectMessage() {
        noticeLabel.text = Language.Get("incorrect_text", "ExerciseTF");
        noticeLabel.gameObject.SetActive(true);
    }


    public void HideIncorrectMessage() {
        noticeLabel.gameObject.SetActive(false);
    }


    /// <summary>
    /// Keeps the current order and drops any key not in corrects, then restarts at index 0 through
    /// SetChars; the label's collider stays off until resetChars.
    /// </summary>
    public void SetCorrectness(List<string> corrects) {
        List<string> newChars = new List<string>();

        foreach (string item in chars) {
            if (corrects.Contains(item)) {
                newChars.Add(item);
            }
        }

        SetChars(newChars);

        transform.FindChildByName("CurrentCharLabel").GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// With one item, or none, both arrows are hidden.
    /// </summary>
    void UpdateArrowLogic() {
        // Index 0 of three items hides previous and shows next; index 2 of three hides next and
        // shows previous.
        previousButton.SetActive(true);
        nextButton.SetActive(true);

        if (currentChar == 0) {
            previousButton.SetActive(false);
        }
        if (currentChar >= chars.Count - 1) {
            nextButton.SetActive(false);
        }
    }
}
