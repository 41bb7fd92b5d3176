using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Side panel for the selected solid: header, definition panel, formula panel and the tips popup.
/// </summary>
public class VisorGUI : Gui {
	// strings related to the spreadsheets
    private const string sheet = "Geometry_General";
	private const string sheetTips = "Tips";
	private const string sheetTutorials = "Tutorials";

    // geometry title
    public GameObject header;
    private UILabel headerLabel;
    
	// description
	public GameObject descriptionPanel;
	private UILabel descriptionTitle;
	[HideInInspector]
	public TweenAlpha descriptionTweenAlpha;
	[HideInInspector]
	public UIPanel descriptionScrollPanel;
	private UIScrollView descriptionScroll;

	// formula
	public GameObject formulaPanel;
	private UILabel formulaTitle;
	private UILabel footerLabel;
	[HideInInspector]
	public TweenAlpha formulaTweenAlpha;
	[HideInInspector]
	public UIPanel formulaScrollPanel;
	private UIScrollView formulaScroll;
	private bool changedFormulas = false;

    // curiosities
    private GameObject tipsButton;
    private GameObject tipsPopup;
    private UILabel tipText;
	private GameObject tipDim;



	protected override void Awake () {
		base.Awake();
		// Anchored to the NGUI root with a 65-unit left offset and a 1-unit top offset.
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 65, 0, 0, 1);
        
        descriptionPanel = getChild("PanelDescription");
		descriptionTweenAlpha = getComponentInChildren<TweenAlpha>("ScrollviewDescription");
		descriptionScrollPanel = getComponentInChildren<UIPanel>("ScrollviewDescription");
		descriptionScroll = getComponentInChildren<UIScrollView>("ScrollviewDescription");

		formulaPanel = getChild("PanelFormula");
		formulaTweenAlpha = getComponentInChildren<TweenAlpha>("ScrollviewFormula");
		formulaScrollPanel = getComponentInChildren<UIPanel>("ScrollviewFormula");
		formulaScroll = getComponentInChildren<UIScrollView>("ScrollviewFormula");

		footerLabel = getComponentInChildren<UILabel>("FooterLabel");

        descriptionTitle = getComponentInChildren<UILabel>("TitleLabelDescription");
        formulaTitle     = getComponentInChildren<UILabel>("TitleLabelFormula");
        headerLabel      = getChild("HeaderLabel").GetComponent<UILabel>();

        // init curiosities
        tipsButton = getChild("FactButton");
        tipsPopup = getChild("FactPopup");
        tipText = getComponentInChildren<UILabel>("FactText");
		tipDim = getChild("FactDim");

		// Runs hide(), which also arms the tips button scale tween for the first show.
		hide();
	}

	public override void show() {
		base.show();
		Analytics.GetInstance().SendScreen("Visor");
		// Requires GeometryVisorActivity to already hold the current geometry when the panel is
		// shown.
		Analytics.GetInstance().SendEvent("Learn", "Select geometry", GeometryVisorActivity.instance.currentGeometry.geometry.Name);

		if (!GeometryPlayerPrefs.tutorialVisorFinished) {
			TutorialActivity.instance.tutorialGUI.ShowTutorialVisor(); // show the tutorial
		}

		GetComponentInChildren<PanelDescriptionScript>().setPanelDescription();

		GetComponentInChildren<PanelFormulaScript>().setPanelFormula();

        // Update sees this flag on the next frame and starts the description fade-in, after both
        // panels are filled.
        changedFormulas = true;
    }

	public override void refresh() {
		// set geometry title
        headerLabel.text = GeometryVisorActivity.instance.currentGeometry.geometry.Name.ToUpper();
		descriptionTitle.text = Language.Get("definition", sheet);
		formulaTitle.text = Language.Get("formulas", sheet);
        footerLabel.text = Language.Get("formula_panel_footer", sheet);
	}

    private void Update()
    {
        // The flag is cleared before the coroutine starts, so one request starts only one fade-in.
        if(changedFormulas) {
            changedFormulas = false;
            // call coroutine to show Description panel
                StartCoroutine(UpdatePanelDescription());
        }
    }

	public override void hide() {
		base.hide();
		// Rewinds and re-enables the tips button tween so it plays again on the next show.
		TweenScale tweenScale = tipsButton.GetComponent<TweenScale>();
		tweenScale.ResetToBeginning();
		tweenScale.enabled = true;
	}

	public void configureAllButtons(GameObject parent, string tipsButtonMethod, string closeTipsButtonMethod) {
		// tips button
		ButtonSendMessage buttonTips = tipsButton.GetComponent<ButtonSendMessage>();
		buttonTips.target = parent;
        buttonTips.message = tipsButtonMethod;

		// close tips button
		ButtonSendMessage buttonClose = tipDim.GetComponent<ButtonSendMessage>();
		buttonClose.target = parent;
		buttonClose.message = closeTipsButtonMethod;
    }

	// asks scripts to switch between main formulas and oblique formulas when button is pressed
	//actualiza la geometria al cambiar entre oblicuo y normal
	public void ProcessObliqueSwitch() {
		// Rebuilds panel contents before the panels are closed, so the new texts are ready when
		// one is reopened.
		UpdatePanels();

		// force reset panels right now
		// the rest done on tween finished (because coroutine would not work)
		VisorActivity.instance.closeAllPanelsInstantly();

		// refresh title (to get rid of postfix 'oblique')
		headerLabel.text = GeometryVisorActivity.instance.currentGeometry.geometry.Name.ToUpper();
	}

	/// <summary>
	/// Only one panel is rebuilt; the formula panel is checked first if both are active.
	/// </summary>
	public void UpdatePanels() {
		if(formulaPanel.activeInHierarchy) {
            // Content is made invisible and its tween rewound before the rebuild, so old text
            // never shows during the change.
            formulaScrollPanel.alpha = 0;
            formulaTweenAlpha.value = formulaTweenAlpha.from;
			formulaTweenAlpha.ResetToBeginning();
            
            GetComponentInChildren<PanelFormulaScript>().setPanelFormula();

            // This also makes Update start the description fade-in on the next frame.
            changedFormulas = true;
            StartCoroutine(UpdatePanelFormula());
        }
		else if(descriptionPanel.activeInHierarchy) {
            descriptionScrollPanel.alpha = 0;
            descriptionTweenAlpha.value = descriptionTweenAlpha.from;
			descriptionTweenAlpha.ResetToBeginning();
			GetComponentInChildren<PanelDescriptionScript>().setPanelDescription();


			StartCoroutine(UpdatePanelDescription());
		}
    }


	/// <summary>
	/// Like UpdatePanels, but only for the formula panel; the description does not depend on the
	/// selected face.
	/// </summary>
	public void RefreshPanels() {
		if(formulaPanel.activeInHierarchy) {
            formulaScrollPanel.alpha = 0;
            formulaTweenAlpha.value = formulaTweenAlpha.from;
			formulaTweenAlpha.ResetToBeginning();

			GetComponentInChildren<PanelFormulaScript>().setPanelFormula();

            changedFormulas = true;
            StartCoroutine(UpdatePanelFormula());
        }
    }

    // block touch on this self if unblock is false
    //    if it is true, re-enable it for touch
    public void BlockTipsButton(bool unblock = false) {
        if (unblock)
        {
            tipsButton.SetActive(true);
        }
        else {
            tipsButton.SetActive(false);
        }
    }

    public void ShowTipsPopup() {
		tipsPopup.SetActive(true);
    }

    public void HideTipsPopup()
    {
		tipsPopup.SetActive(false);
    }

    public void SetTip(string text) {
        // The argument is a key in the Tips sheet, not the text to show.
        tipText.text = Language.Get(text, sheetTips);
    }

	public void OnFaceSelection() {
		RefreshPanels();
	}

	IEnumerator UpdatePanelDescription() {
		// A fully transparent NGUI panel is not redrawn, so a near-zero alpha lets the layout
		// update while staying invisible.
		descriptionScrollPanel.alpha = 0.01f; // alpha != 0 needed to force redraw
		descriptionScroll.ResetPosition();
		// wait a few frames for the panels to update (avoids wrong rendering)
		for (int i = 0; i < 30; ++i) {
			yield return new WaitForEndOfFrame();
		}
		descriptionTweenAlpha.PlayForward();

	}

	// call this if visor's scroll view not properly updated when switching using arrows
	IEnumerator UpdatePanelFormula() {
		formulaScrollPanel.alpha = 0.01f; // alpha != 0 needed to force redraw

		// wait a few frames for the panels to update (avoids wrong rendering)
		for (int i = 0; i < 5; ++i) {
			yield return new WaitForEndOfFrame();
		}
		// Scroll position is reset only after the labels have been laid out over five frames.
		formulaScroll.ResetPosition();
		FormulaLabelWidget[] formulas = GetComponentsInChildren<FormulaLabelWidget>();


		PanelFormulaScript panelFormula = GetComponentInChildren<PanelFormulaScript>();
		if (formulas == null) {
			Debug.LogError("The formulas are not initialized.");
		} else if (panelFormula != null) {
			// Fractions are checked after the labels exist; the wait below lets that change settle
			// before the fade-in.
			panelFormula.CheckFractionsFormulas( formulas );
		}

		// wait for the panels 
		for (int i = 0; i < 10; ++i) {
			yield return new WaitForEndOfFrame();
		}

		formulaTweenAlpha.PlayForward();
	}
}
