/*
 * Drives the visor screen. init shows the visor GUI, loads the VISOR bar configuration, resets
 * both side panels, wires face selection on the current geometry to the GUI and builds the tip
 * list. finish reverses this, and on AR platforms it also leaves AR mode and detaches the
 * geometry. The description and formula panels slide on TweenPosition tweens. Opening or closing a
 * panel sets isPanelAnimation, starts the tween and begins a canvas resize on
 * GeometryVisorActivity. The tween's finish handler ends that resize and, if the panel is back at
 * its start, deactivates it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// <c>VisorActivity</c> class
/// </summary>
public class VisorActivity : Activity
{
	protected static Activity _instance;

	[HideInInspector]
	public VisorGUI VisorGUI_Control;
	[HideInInspector]
	public bool isPanelDescriptionOpen;
	[HideInInspector]
	public bool isPanelFormulaOpen;
	[HideInInspector]
	public bool isPanelAnimation;

	/// <summary>
	/// Each of these delegates is null-checked before it is raised, because a delegate with no
	/// handlers is null.
	/// </summary>
	public delegate void onPanelTweenFinish();
	public onPanelTweenFinish OnPanelTweenFinishTrigger;

	public delegate void onShowTip();
	public onShowTip OnShowTipTrigger;

	public delegate void onHideTip();
	public onHideTip OnHideTipTrigger;
	
	public delegate void onExitVisor();
	public onExitVisor OnExitVisorTrigger;

	private TweenPosition descriptionTweenPosition;
	private TweenPosition formulaTweenPosition;
	private TweenAlpha headerTween;

	/// <summary>
	/// Tip names in display order: tips for this geometry first, then one family's tips, then the
	/// general tips. GetNextTip rotates the list.
	/// </summary>
	private List<string> tips;

	/// <value><c>instance</c> reference to inherited Activity instance</value>
	public static VisorActivity instance
	{
		get
		{
			return (VisorActivity)Activity.getInstanceFromParent("VisorActivity", ref _instance);
		}
	}

	//###################################################################################################################
	#region Initializations and Finishes

	/// <summary>
	/// Method <c>Awake</c> Initial setup 
	/// </summary>
	void Awake()
	{
		// GameObject.Find returns null when no active object is named VisorGUI, and GetComponent
		// on the next line would then throw.
		VisorGUI_Control = GameObject.Find("VisorGUI").GetComponent<VisorGUI>();
		headerTween = VisorGUI_Control.header.GetComponent<TweenAlpha>();

		//if you add more methods for the buttons of visor GUI, the strings below should be updated
		VisorGUI_Control.configureAllButtons(gameObject, "TipsButtonMethod", "CloseTipsButtonMethod");
	}

	/// <summary><c>init</c> Method</summary>
	public override bool init()
	{
		if (!base.init())
			return false;

		VisorGUI_Control.show();

		// The tweens are fetched here, not in Awake, and closeAllPanelsInstantly and
		// GetCanvasWidth depend on them being set: the bar's init closes the panels when AR is on.
		descriptionTweenPosition = VisorGUI_Control.descriptionPanel.GetComponent<TweenPosition>();
		formulaTweenPosition = VisorGUI_Control.formulaPanel.GetComponent<TweenPosition>();

		GeometryBarActivity.instance.LoadConfiguration(true, (int) GeometryBarActivity.Configurations.VISOR, false);

		// Without the AR preference, the visor background is switched to a gradient.
		if(!AppPlayerPrefs.AR)
			GeometryVisorActivity.instance.setBackground(GeometryVisorActivity.BackgroundType.GRADIENT);

		closeAllPanelsInstantly();

		VisorGUI_Control.HideTipsPopup();
		// Selection and unselection both go to the same GUI handler. When there is no current
		// geometry, these subscriptions are skipped.
		if(GeometryVisorActivity.instance.currentGeometry != null) {
			GeometryVisorActivity.instance.currentGeometry.OnFaceSelect += VisorGUI_Control.OnFaceSelection;
			GeometryVisorActivity.instance.currentGeometry.OnFaceUnselect += VisorGUI_Control.OnFaceSelection;
		}
		GenerateTips();

		unfreeze();
		setState = State.OPENED;
		return true;
	}

	/// <summary><c>finish</c> Method</summary>
	public override bool finish()
	{
		if (!base.finish())
			return false;

		// State stays CLOSING while the exit listeners run and the panels reset, and becomes
		// CLOSED only at the end.
		setState = State.CLOSING;
		if (GeometryVisorActivity.instance.currentGeometry != null) {
			GeometryVisorActivity.instance.currentGeometry.OnFaceSelect -= VisorGUI_Control.OnFaceSelection;
			GeometryVisorActivity.instance.currentGeometry.OnFaceUnselect -= VisorGUI_Control.OnFaceSelection;
		}

		// Listeners run after the face handlers are detached, but before the panels close and the
		// geometry is hidden.
		if(OnExitVisorTrigger != null)
			OnExitVisorTrigger();

		closeAllPanelsInstantly();

		if (Platform.AR())
		{
			ClickPlayActivity.instance.finish();
			//if its open, forcing to go back to noAR mode so when it closes the Marker doesn't show up
			if(AugmentedRealityActivity.camState == AugmentedRealityActivity.CAMSTATE.DEVICECAM)
			{
				Debug.Log("Force close AR.");
				AugmentedRealityActivity.instance.toggleMode("noAR");
			}
			GeometryVisorActivity.instance.DettachGeometry();
		}

		// The visor tutorial overlay is hidden only while that tutorial is not marked finished.
		if(!GeometryPlayerPrefs.tutorialVisorFinished)
			TutorialActivity.instance.tutorialGUI.HideTutorialVisor();

		GeometryVisorActivity.instance.hideGeometry(true);
		VisorGUI_Control.hide();

		setState = State.CLOSED;
		return true;
	}
	#endregion
	//###################################################################################################################

	#region In VisorActivity.cs, provide a method for each clickable button on the Visor GUI

	//TipsButtonMethod
	private void TipsButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

		// Geometry interaction is switched off while the tip popup is up. CloseTipsButtonMethod
		// turns it back on, passing !AppPlayerPrefs.AR as the first flag, so that one stays off in
		// AR mode.
		GeometryVisorActivity.instance.currentGeometry.setCapabilities(false, false, false);

		string name = GetNextTip();
		VisorGUI_Control.SetTip(name);
		VisorGUI_Control.ShowTipsPopup();
		if(OnShowTipTrigger != null)
			OnShowTipTrigger();
	}
	
	//CloseTipsButtonMethod
	private void CloseTipsButtonMethod() {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

		if(OnHideTipTrigger != null)
			OnHideTipTrigger();

		VisorGUI_Control.HideTipsPopup();
		GeometryVisorActivity.instance.currentGeometry.setCapabilities(!AppPlayerPrefs.AR, true, true);
	}

	/// <summary>
	/// The family branch is picked in order: revolution body, then regular polytype, then prism,
	/// otherwise pyramid tips. Tips listed in tipsForbidArab are left out, except among the general
	/// tips. Example: specific tips [A, B] with B forbidden, a revolution body with [R1, R2], and
	/// general [G1, G2] give [A, R1/R2 shuffled, G1/G2 shuffled].
	/// </summary>
	private void GenerateTips() {
		Geometry geometry = GeometryVisorActivity.instance.currentGeometry.geometry;

		tips = new List<string>();

		// A geometry with no entry in tipsGeometry gets only family and general tips.
		if(GeometryData.tipsGeometry.ContainsKey(geometry.id))
		{
			foreach (string tipName in GeometryData.tipsGeometry[geometry.id])
			{
				if(!GeometryData.tipsForbidArab.Contains(tipName))
				{
					tips.Add(tipName);
				}
			}
		}
		List<string> familyTips = new List<string>();
		
		if (geometry.family == Geometry.Family.REV_BODY)
		{
			foreach (string tipName in GeometryData.tipsRevolution)
			{
				if(!GeometryData.tipsForbidArab.Contains(tipName))
				{
					familyTips.Add(tipName);
				}
			}
		}
		else if (geometry.polyType == Geometry.PolyType.REGULAR)
		{
			foreach (string tipName in GeometryData.tipsRegular)
			{
				if(!GeometryData.tipsForbidArab.Contains(tipName))
				{
					familyTips.Add(tipName);
				}
			}
		}
		else if (geometry.irregularPolyType == Geometry.IrregularPolyType.PRISM)
		{
			foreach (string tipName in GeometryData.tipsPrism)
			{
				if(!GeometryData.tipsForbidArab.Contains(tipName))
				{
					familyTips.Add(tipName);
				}
			}
		}
		else
		{
			foreach (string tipName in GeometryData.tipsPyramid)
			{
				if(!GeometryData.tipsForbidArab.Contains(tipName))
				{
					familyTips.Add(tipName);
				}
			}
		}
		// Family tips go after the specific ones through ListUtils.Shuffle, so the specific tips
		// lead the first cycle.
		tips.AddRange(ListUtils.Shuffle<string>(familyTips));
		
		List<string> generalTips = new List<string>();
		
		foreach (string tipName in GeometryData.tipsGeneral)
		{
			generalTips.Add(tipName);
		}
		tips.AddRange(ListUtils.Shuffle<string>(generalTips));
	}

	/// <summary>
	/// Moves the first tip to the end and returns it, so tips cycle in order. For example, [A, B,
	/// C] returns A and leaves [B, C, A]. The list must not be empty, since tips[0] would throw.
	/// </summary>
	private string GetNextTip()
	{
		string name = tips[0];
		tips.Remove(name);
		tips.Add(name);
		return name;
	}

	/// <summary>
	/// Runs when the description tween finishes in either direction. Comparing value to from tells
	/// a finished close from a finished open.
	/// </summary>
	private void ProcessDescriptionTweenEnd() {
		GeometryVisorActivity.instance.CanvasResizeEnd(this);
		// Back at the start position, the panel is hidden and deactivated, and its alpha tween is
		// rewound for the next opening. Otherwise the GUI refreshes its panels.
		if (descriptionTweenPosition.value == descriptionTweenPosition.from)
		{
			VisorGUI_Control.descriptionPanel.GetComponent<UIPanel>().alpha = 0f;
			VisorGUI_Control.descriptionPanel.SetActive(false);
			VisorGUI_Control.descriptionTweenAlpha.value = VisorGUI_Control.descriptionTweenAlpha.from;
			VisorGUI_Control.descriptionTweenAlpha.ResetToBeginning();
			
			VisorGUI_Control.descriptionScrollPanel.alpha = 0;
		}
		else {
			VisorGUI_Control.UpdatePanels();
		}
		// The flag is cleared before the trigger fires, so listeners see no animation in progress.
		isPanelAnimation = false;
		
		if(OnPanelTweenFinishTrigger != null)
			OnPanelTweenFinishTrigger();
	}
	
	/// <summary>
	/// Mirrors ProcessDescriptionTweenEnd for the formula panel's tween.
	/// </summary>
	private void ProcessFormulaTweenEnd() {
		GeometryVisorActivity.instance.CanvasResizeEnd(this);
		if(formulaTweenPosition.value == formulaTweenPosition.from) {
			VisorGUI_Control.formulaPanel.GetComponent<UIPanel>().alpha = 0;
			VisorGUI_Control.formulaPanel.SetActive(false);
			VisorGUI_Control.formulaTweenAlpha.value = VisorGUI_Control.formulaTweenAlpha.from;
			VisorGUI_Control.formulaTweenAlpha.ResetToBeginning();
			VisorGUI_Control.formulaScrollPanel.alpha = 0;
		}
		else {
			VisorGUI_Control.UpdatePanels();
		}
		isPanelAnimation = false;
		
		if(OnPanelTweenFinishTrigger != null)
			OnPanelTweenFinishTrigger();
	}
	
	/// <summary>
	/// Returns the larger absolute x offset of the two panel tweens. For example, description at
	/// -300 and formula at 120 give 300. The null checks make it return 0 before init has fetched
	/// the tweens.
	/// </summary>
	public float GetCanvasWidth() {
		float d = 0;
		if(descriptionTweenPosition != null) {
			d = Mathf.Abs(descriptionTweenPosition.value.x);
		}
		float f = 0;
		if(formulaTweenPosition != null) {
			f = Mathf.Abs(formulaTweenPosition.value.x);
		}
		return f > d ? f : d;
	}
	
	/// <summary>
	/// The panel is activated at full alpha with its alpha tween disabled and rewound. The header
	/// tween plays forward and its collider is turned off while the panel is open. The canvas
	/// resize begun at the end is ended by ProcessDescriptionTweenEnd.
	/// </summary>
	public void openDescriptionPanel() {
		isPanelDescriptionOpen = true;
		isPanelAnimation = true;
		VisorGUI_Control.descriptionPanel.SetActive(true);
		UIPanel panel = VisorGUI_Control.descriptionPanel.GetComponent<UIPanel>();
		panel.alpha = 1;
		
		VisorGUI_Control.descriptionTweenAlpha.enabled = false;
		
		descriptionTweenPosition.PlayForward();
		// EventDelegate.Add keeps one handler however often the panel opens and closes.
		EventDelegate.Add(descriptionTweenPosition.onFinished, new EventDelegate(this, "ProcessDescriptionTweenEnd"));
		
		VisorGUI_Control.descriptionTweenAlpha.value = VisorGUI_Control.descriptionTweenAlpha.from;
		VisorGUI_Control.descriptionTweenAlpha.ResetToBeginning();
		
		headerTween.PlayForward();
		VisorGUI_Control.header.GetComponent<BoxCollider>().enabled = false;

		GeometryVisorActivity.instance.CanvasResizeBegin(this);

	}
	
	/// <summary>
	/// Plays the tween in reverse. The same finish handler then finds value equal to from and
	/// deactivates the panel.
	/// </summary>
	public void closeDescriptionPanel() {
		isPanelDescriptionOpen = false;
		isPanelAnimation = true;
		descriptionTweenPosition.PlayReverse();
		EventDelegate.Add(descriptionTweenPosition.onFinished, new EventDelegate(this, "ProcessDescriptionTweenEnd"));
		
		GeometryVisorActivity.instance.CanvasResizeBegin(this);

		headerTween.PlayReverse();
		VisorGUI_Control.header.GetComponent<BoxCollider>().enabled = true;
	}
	
	/// <summary>
	/// Mirrors openDescriptionPanel, and also sets the formula scroll panel's alpha to 0.
	/// </summary>
	public void openFormulaPanel() {
		isPanelFormulaOpen = true;
		isPanelAnimation = true;
		VisorGUI_Control.formulaPanel.SetActive(true);
		UIPanel panel = VisorGUI_Control.formulaPanel.GetComponent<UIPanel>();
		panel.alpha = 1;
		
		VisorGUI_Control.formulaTweenAlpha.enabled = false;
		
		formulaTweenPosition.PlayForward();
		EventDelegate.Add(formulaTweenPosition.onFinished, new EventDelegate(this, "ProcessFormulaTweenEnd"));
		VisorGUI_Control.formulaTweenAlpha.value = VisorGUI_Control.formulaTweenAlpha.from;
		VisorGUI_Control.formulaTweenAlpha.ResetToBeginning();
		VisorGUI_Control.formulaScrollPanel.alpha = 0;
		headerTween.PlayForward ();
		VisorGUI_Control.header.GetComponent<BoxCollider>().enabled = false;

		GeometryVisorActivity.instance.CanvasResizeBegin(this);
	}
	
	public void closeFormulaPanel() {
		isPanelFormulaOpen = false;
		isPanelAnimation = true;
		formulaTweenPosition.PlayReverse();
		EventDelegate.Add(formulaTweenPosition.onFinished, new EventDelegate(this, "ProcessFormulaTweenEnd"));
		headerTween.PlayReverse();
		VisorGUI_Control.header.GetComponent<BoxCollider>().enabled = true;

		GeometryVisorActivity.instance.CanvasResizeBegin(this);
	}
	
	/// <summary>
	/// Snaps all tweens to their start values without playing them, so no finish handler runs and
	/// no CanvasResizeEnd is called. The header collider is re-enabled only if the header tween had
	/// moved. It requires the position tweens that init fetches.
	/// </summary>
	public void closeAllPanelsInstantly() {
		if(descriptionTweenPosition.value != descriptionTweenPosition.from) {
			descriptionTweenPosition.value = descriptionTweenPosition.from;
			descriptionTweenPosition.ResetToBeginning();
		}
		
		if(formulaTweenPosition.value != formulaTweenPosition.from) {
			formulaTweenPosition.value = formulaTweenPosition.from;
			formulaTweenPosition.ResetToBeginning();
		}
		if(headerTween.value != headerTween.from) {
			headerTween.value = headerTween.from;
			headerTween.ResetToBeginning();
			VisorGUI_Control.header.GetComponent<BoxCollider>().enabled = true;
		}
		isPanelDescriptionOpen = false;
		isPanelFormulaOpen = false;
		
		VisorGUI_Control.descriptionPanel.GetComponent<UIPanel>().alpha = 0;
		VisorGUI_Control.descriptionPanel.SetActive(false);
		VisorGUI_Control.formulaPanel.GetComponent<UIPanel>().alpha = 0;
		VisorGUI_Control.formulaPanel.SetActive(false);
	}
	#endregion
}
