/*
 * Drives one cell of a selection grid: a body sprite named by the cell id, plus four overlay
 * sprites for selected, correct, incorrect and missed. Clicks arrive through a ButtonSendMessage
 * child that calls switchSelected by name, toggling selection while the cell is not in check mode.
 * checkCorrectness compares the selection with the expected answer, picks a display state and
 * turns check mode on. That freezes clicks until reset or setId clears it. updateToggleSprite
 * turns currentState into overlay alphas and a body color.
 */
using UnityEngine;

public class MatrixButtonScript : MonoBehaviour {

    enum SelectionState {
        DESELECTED,
        SELECTED,
        BLOCKED,
      
        MAX_SELECTIONSTATES
    }


    enum Correctness {
        NONE,
        CORRECT,
        INCORRECT,
      
        MAX_CORRECTNESS
    }


    enum CurrentState {
        DEFAULT,
        SELECTED,
        DESELECTED_CORRECT,
        SELECTED_CORRECT,
        SELECTED_INCORRECT,

        MAX_CURRENTSTATE
    }




    /// <summary>
    /// Set by checkCorrectness; while true, clicks are ignored.
    /// </summary>
    bool inCorrectMode = false;


    /// <summary>
    /// Doubles as the body sprite name; null marks an empty cell that can never be selected.
    /// </summary>
    public string id;

    //selected state vars
    SelectionState isSelected;
    Correctness isCorrect;
    CurrentState currentState;



    UISprite geometrySprite;

    UISprite selectedSprite;
    UISprite correctSprite;
    UISprite incorrectSprite;
    UISprite unpickedSprite;

    ButtonSendMessage button;
    GeometryDragDropItem drag;


    /// <summary>
    /// Body tint for the default, missed and correctly selected states; selected and wrongly
    /// selected cells turn white.
    /// </summary>
    Color32 defaultColor = new Color32(0, 65, 127, 255);


    void Awake() {

        //load the sprites
        geometrySprite = transform.FindChildByName("Body").GetComponent<UISprite>();

        // All four overlay children must exist under these names; their alpha, not their active
        // state, controls visibility.
        selectedSprite = transform.FindChildByName("ToggleSelected").GetComponent<UISprite>();
        correctSprite = transform.FindChildByName("ToggleCorrect").GetComponent<UISprite>();
        incorrectSprite = transform.FindChildByName("ToggleIncorrect").GetComponent<UISprite>();
        unpickedSprite = transform.FindChildByName("ToggleUnpicked").GetComponent<UISprite>();


    }


    void Start() {

        //get the message callback on send
        button = GetComponentInChildren<ButtonSendMessage>();
        // Routes clicks to switchSelected, which is private and reached only through this message
        // name.
        button.target = gameObject;
        button.message = "switchSelected";

       
        drag = GetComponentInChildren<GeometryDragDropItem>();
        

    }


    /// <summary>
    /// Returns the cell to unselected, unchecked and without an id; setId calls this first.
    /// </summary>
    public void reset() {
        id = null;

        isSelected = SelectionState.DESELECTED;
        isCorrect = Correctness.NONE;
        currentState = CurrentState.DEFAULT;

        selectedSprite.alpha = 0;
        correctSprite.alpha = 0;
        incorrectSprite.alpha = 0;
        unpickedSprite.alpha = 0;

        geometrySprite.color = defaultColor;

        inCorrectMode = false;

    }


    public void setId(string toId, bool isThisCorrect = false) {

        reset();


        id = toId;
        // An empty cell counts as INCORRECT, so left unselected it checks as right.
        if (id == null) {
            geometrySprite.spriteName = null;
            isCorrect = Correctness.INCORRECT;
        }
        else {
            geometrySprite.spriteName = id;
            isCorrect = ((isThisCorrect) ? Correctness.CORRECT : Correctness.INCORRECT);
        }
        

        inCorrectMode = false;
    }



    /// <summary>
    /// A selected cell can always be deselected, but only a cell with an id can be selected.
    /// </summary>
    void switchSelected() {
        if (!inCorrectMode) {
            //switch curr state between selected and notselected if selectable
            if (isSelected == SelectionState.SELECTED) {
                deselect();
                updateToggleSprite();
            }
            else if (isSelected == SelectionState.DESELECTED && id != null) {
                select();
                updateToggleSprite();
            }
        }
    }



    /// <summary>
    /// Returns false in two cases: a correct cell left unselected (DESELECTED_CORRECT, the faint
    /// unpicked overlay) and an incorrect cell selected (SELECTED_INCORRECT). Every other
    /// combination returns true. Whatever the result, check mode is turned on afterwards.
    /// </summary>
    public bool checkCorrectness() {

        bool returnBool = true;


        //deselected
        if (isSelected == SelectionState.DESELECTED) {
            //incorrect deselected
            if (isCorrect == Correctness.INCORRECT) {
                currentState = CurrentState.DEFAULT;
                updateToggleSprite();
            }

            //correct deselected
            else if (isCorrect == Correctness.CORRECT) {
                currentState = CurrentState.DESELECTED_CORRECT;
                updateToggleSprite();

                returnBool = false;
            }

            //null
            else if (isCorrect == Correctness.NONE) {
                currentState = CurrentState.DEFAULT;
                updateToggleSprite();
            }
        }

        //selected
        else if (isSelected == SelectionState.SELECTED) {
            //incorrect selected
            if (isCorrect == Correctness.INCORRECT) {
                currentState = CurrentState.SELECTED_INCORRECT;
                updateToggleSprite();

                returnBool = false;
            }

            //correct selected
            else if (isCorrect == Correctness.CORRECT) {
                currentState = CurrentState.SELECTED_CORRECT;
                updateToggleSprite();
            }
        }
        
        
        inCorrectMode = true;
        return returnBool;

    }


    /// <summary>
    /// Sets the drag sprite's anchor offsets 22 inside each edge of its anchor target (bottom +22,
    /// top -22, left +22, right -22) and reapplies them; does nothing when Start found no
    /// GeometryDragDropItem child.
    /// </summary>
    public void ResetPosition() {

        if (drag != null) {
            UISprite sprite = drag.GetComponent<UISprite>();

            sprite.bottomAnchor.absolute = 22;
            sprite.topAnchor.absolute = -22;
            sprite.leftAnchor.absolute = 22;
            sprite.rightAnchor.absolute = -22;

            sprite.ResetAnchors();
            sprite.UpdateAnchors();
        }
    }



    /// <summary>
    /// select and deselect only change state; callers must run updateToggleSprite to show it.
    /// </summary>
    void select() {
        isSelected = SelectionState.SELECTED;
        currentState = CurrentState.SELECTED;
    }

    void deselect() {
        isSelected = SelectionState.DESELECTED;
        currentState = CurrentState.DEFAULT;
    }


    void updateToggleSprite() {

        // Every overlay is hidden first, so at most one is visible after the switch.
        selectedSprite.alpha = 0;
        correctSprite.alpha = 0;
        incorrectSprite.alpha = 0;
        unpickedSprite.alpha = 0;

        switch (currentState) {

            case CurrentState.DEFAULT: {
                    geometrySprite.color = defaultColor;
                } break;

            case CurrentState.SELECTED: {
                    selectedSprite.alpha = 1;
                    
                    geometrySprite.color = Color.white;
                } break;

            case CurrentState.DESELECTED_CORRECT: {
                    // A missed correct answer gets the unpicked overlay at 0.41 alpha, fainter
                    // than the full-alpha overlays of the other states.
                    unpickedSprite.alpha = 0.41f;
                    geometrySprite.color = defaultColor;
                } break;

            case CurrentState.SELECTED_INCORRECT: {
                    incorrectSprite.alpha = 1;
                    geometrySprite.color = Color.white;
                } break;

            case CurrentState.SELECTED_CORRECT: {
                    correctSprite.alpha = 1;
                    geometrySprite.color = defaultColor;
                } break;

            default: {
                } break;
        }

    }


}
