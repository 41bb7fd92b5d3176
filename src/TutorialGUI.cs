using UnityEngine;
using System.Collections;

/// <summary>
/// Panel holding the first-use tutorials: the visor overlay, whose close button is wired by the
/// caller, and the matrix exercise hint that fades out by itself.
/// </summary>
public class TutorialGUI : Gui {
	// strings related to the spreadsheets
	private const string sheetTutorials = "Tutorials";

	// THE FOLLOWING ARE USED FOR THE VISOR TUTORIAL
	// GameObjects used for the visor tutorial
	private GameObject tutorialVisor;
	private GameObject tutorialVisorAR;

	// THE FOLLOWING ARE USED FOR THE MATRIX TUTORIAL
	// GameObjects used for the matrix tutorial
	// LOOK AT THE PREFAB TutorialGUI TO CHECK STRUCTURE
	private GameObject tutorialMatrix;
	private GameObject tutorialMatrixLabel;



	private UIPanel panel;

	protected override void Awake () {
		base.Awake();
		// Anchors this panel to the NGUI root with zero offsets so the tutorial overlay covers the
		// whole screen.
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);
        tutorialVisor = getChild("TutorialVisor");
        if (tutorialVisor == null)
        {
            Debug.Log("apsodjpofasjpdofjpaosdjfgpoaspfogjpsdjf");
        }
		// Starts hidden; ShowTutorialVisor is the only place in this class that turns it back on.
		tutorialVisor.SetActive(false); 
		tutorialVisorAR = getChild("ArBox");
		// Without AR the AR box stays in the layout but is made invisible, so the other tutorial
		// items keep their positions.
		if (!Platform.AR ()) {
			tutorialVisorAR.GetComponent<UIWidget>().alpha = 0f;
		}
			
		tutorialMatrix = getChild("TutorialMatrix");
		tutorialMatrix.SetActive(false);
		tutorialMatrixLabel = tutorialMatrixLabel ?? getChild("TutorialLabel");
		panel = GetComponent<UIPanel>();
		// The whole panel starts hidden until one of the Show methods is called.
		hide();
	}

	/// <summary>
	/// Texts are read again on every show, so a language change made after Awake still appears.
	/// </summary>
	private void SetVisorText() {
		getComponentInChildren<UILabel>("DefinitionTitle").text = Language.Get("visor_definition_title", sheetTutorials).ToUpper();
		getComponentInChildren<UILabel>("DefinitionText").text = Language.Get("visor_definition", sheetTutorials);

		getComponentInChildren<UILabel>("UnfoldTitle").text = Language.Get("visor_unfold_title", sheetTutorials).ToUpper();
		getComponentInChildren<UILabel>("UnfoldText").text = Language.Get("visor_unfold", sheetTutorials);

		getComponentInChildren<UILabel>("FormulasTitle").text = Language.Get("visor_formula_title", sheetTutorials).ToUpper();
		getComponentInChildren<UILabel>("FormulasText").text = Language.Get("visor_formula", sheetTutorials);

		getComponentInChildren<UILabel>("ObliqueTitle").text = Language.Get("visor_oblique_title", sheetTutorials).ToUpper();
		getComponentInChildren<UILabel>("ObliqueText").text = Language.Get("visor_oblique", sheetTutorials);

		getComponentInChildren<UILabel>("ArTitle").text = Language.Get("visor_ar_title", sheetTutorials).ToUpper();
		getComponentInChildren<UILabel>("ArText").text = Language.Get("visor_ar", sheetTutorials);

		getComponentInChildren<UILabel>("FactsTitle").text = Language.Get("visor_facts", sheetTutorials).ToUpper();
	}

	private void SetMatrixText() {
		UILabel label = tutorialMatrixLabel.GetComponent<UILabel>();

		if (AppPlayerPrefs.textAlignment == TextAlignment.Right) {
			label.alignment = NGUIText.Alignment.Right;
		} else {
			label.alignment = NGUIText.Alignment.Left;
		}

		label.text = Language.Get("tutorial", "ExerciseMatrix");
	}

	/// <summary>
	/// Keeps the matrix hint on screen for three seconds, then fades it out and records that it has
	/// been seen.
	/// </summary>
	IEnumerator CloseTutorial() {
		yield return new WaitForSeconds(3f);
		
		tutorialMatrix.GetComponent<TweenAlpha>().PlayReverse();
		GeometryPlayerPrefs.tutorialMatrixFinished = true;
	}

	public void configureAllButtons(GameObject parent, string closeTutorialButtonMethod) {
		// close tutorial button
		ButtonSendMessage buttonClose = tutorialVisor.GetComponent<ButtonSendMessage>();
		buttonClose.target = parent;
		buttonClose.message = closeTutorialButtonMethod;
	}

	public void ShowTutorialVisor() {
		// Texts are set before the panel becomes visible so no stale text is shown.
		SetVisorText();
		panel.alpha = 1;
		tutorialVisor.SetActive(true);
	}

	public void HideTutorialVisor() {
		tutorialVisor.SetActive(false);
		panel.alpha = 0;
	}

	// shows matrix exercise tutorial
	public void ShowTutorialMatrix() {
		SetMatrixText();
		panel.alpha = 1;
		tutorialMatrix.SetActive(true);
		tutorialMatrix.GetComponent<TweenAlpha>().PlayForward();
		// The hint closes itself; ForceHideTutorialMatrix is needed only to close it early.
		// Started by name so ForceHideTutorialMatrix can stop it.
		StartCoroutine("CloseTutorial");
	}

	// instantly hides tutorial
	public void ForceHideTutorialMatrix() {
		TweenAlpha anim = tutorialMatrix.GetComponent<TweenAlpha>();
		// A pending CloseTutorial would fade out the next hint early.
		StopCoroutine("CloseTutorial");
		// Puts the tween back at its start value, so the next PlayForward fades in from
		// transparent.
		anim.value = anim.from;
		anim.tweenFactor = 0f;
		tutorialMatrix.SetActive(false);
		GeometryPlayerPrefs.tutorialMatrixFinished = true;
	}
}
