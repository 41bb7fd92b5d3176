/*
 * Drives a bar of five toggle buttons (description, unfold, formula, oblique, AR) over the
 * geometry viewer. Each button has a stored ButtonState, and its collider, sprite colour,
 * background, shadow and separator are redrawn to match. init subscribes to events from the visor,
 * the current geometry, the marker trackers and the marker builder, and finish removes those
 * subscriptions; both end by recomputing states. Presses reach the private handler methods through
 * the ButtonSendMessage targets set in Start. CheckButtonStates is the central recomputation: it
 * sets every button to INACTIVE, then applies rules in order, so a later SetButton overrides an
 * earlier one.
 */
using UnityEngine;
using System.Collections;

public class BarConfigurationVisor : BarConfiguration {

	/// <summary>
	/// SetButtonUI gives ACTIVE the selected look, INACTIVE the deselected look and BLOCKED a
	/// disabled collider with the blocked colour; any other value leaves the button as it is.
	/// </summary>
	public enum ButtonState{ACTIVE, INACTIVE, BLOCKED, MAX_BUTTONSTATES};
	/// <summary>
	/// Raised by SwitchOblique after the model has been swapped; init hooks the visor GUI's
	/// ProcessObliqueSwitch to it.
	/// </summary>
	public delegate void onSwitchOblique();
	
	/// <summary>
	/// These five fields are written only through SetButton, which also redraws the matching
	/// button.
	/// </summary>
	private ButtonState descriptionState;
	private ButtonState unfoldState;
	private ButtonState formulaState;
	private ButtonState obliqueState;
	private ButtonState arState;
	/// <summary>
	/// Flipped by SwitchOblique and cleared by ResetLogic; CheckButtonStates reads it to keep the
	/// oblique button ACTIVE while the oblique model is shown.
	/// </summary>
	private bool isOblique = false;
	private TweenPosition tween;

	/* Buttons */
	private GameObject	descriptionButton;
	private GameObject	descriptionShadow;
	private UISprite 	descriptionSprite;
	private GameObject 	descriptionBackground;
	
	private GameObject 	unfoldButton;	
	private GameObject 	unfoldShadow;
	private GameObject 	unfoldSeparator;		
	private UISprite 	unfoldSprite;
	private GameObject 	unfoldBackground;
	
	private GameObject 	formulaButton;
	private GameObject	formulaShadow;
	private GameObject	formulaSeparator;
	private UISprite 	formulaSprite;
	private GameObject 	formulaBackground;
	
	private GameObject 	obliqueButton;
	private GameObject 	obliqueShadow;
	private GameObject	obliqueSeparator;
	private UISprite 	obliqueSprite;
	private GameObject 	obliqueBackground;
	
	private GameObject 	arButton;
	private GameObject 	arShadow;
	private GameObject	arSeparator;
	private UISprite 	arSprite;
	private GameObject 	arBackground;

	/// <summary>
	/// Found at an absolute scene path in GetReferences; supplies the marker1 create and remove
	/// events.
	/// </summary>
	private MyUserDefinedTargetEventHandler markerCreator;
	
	public onSwitchOblique OnSwitchObliqueTrigger;

	//---------------
	void Awake(){
		GetReferences();
	}

	/// <summary>
	/// Runs from Awake, so these references exist before init and Start; every later method uses
	/// them without checking.
	/// </summary>
	private void GetReferences(){
		descriptionButton = transform.FindChildByName("DescriptionButton").gameObject;
		descriptionShadow = transform.FindChildByName("DescriptionShadow").gameObject;
		descriptionSprite = transform.FindChildByName("DescriptionSprite").GetComponent<UISprite>();
		descriptionBackground = transform.FindChildByName("DescriptionBackground").gameObject;
	
		unfoldButton = transform.FindChildByName("UnfoldButton").gameObject;
		unfoldShadow = transform.FindChildByName("UnfoldShadow").gameObject;
		unfoldSeparator = transform.FindChildByName("UnfoldSeparator").gameObject;
		unfoldSprite = transform.FindChildByName("UnfoldSprite").GetComponent<UISprite>();
		unfoldBackground = transform.FindChildByName("UnfoldBackground").gameObject;
	
		formulaButton = transform.FindChildByName("FormulaButton").gameObject;
		formulaShadow = transform.FindChildByName("FormulaShadow").gameObject;
		formulaSeparator = transform.FindChildByName("FormulaSeparator").gameObject;
		formulaSprite = transform.FindChildByName("FormulaSprite").GetComponent<UISprite>();
		formulaBackground = transform.FindChildByName("FormulaBackground").gameObject;
	
		obliqueButton = transform.FindChildByName("ObliqueButton").gameObject;
		obliqueShadow = transform.FindChildByName("ObliqueShadow").gameObject;
		obliqueSeparator = transform.FindChildByName("ObliqueSeparator").gameObject;
		obliqueSprite = transform.FindChildByName("ObliqueSprite").GetComponent<UISprite>();
		obliqueBackground = transform.FindChildByName("ObliqueBackground").gameObject;
	
		arButton = transform.FindChildByName("ArButton").gameObject;
		arShadow = transform.FindChildByName("ArShadow").gameObject;
		arSeparator = transform.FindChildByName("ArSeparator").gameObject;
		arSprite = transform.FindChildByName("ArSprite").GetComponent<UISprite>();
		arBackground = transform.FindChildByName("ArBackground").gameObject;

		// The AR shadow is hidden first, apart from the other four below; a shadow only shows
		// again when selectButton picks it over a separator.
		arShadow.SetActive(false);
		
		markerCreator = GameObject.Find("/UDT/UserDefinedTargetBuilder").GetComponent<MyUserDefinedTargetEventHandler>();
	
		descriptionShadow.SetActive(false);
	    unfoldShadow.SetActive(false);
	    formulaShadow.SetActive(false);
	    obliqueShadow.SetActive(false);
	}

	//---------------
	public override void init(){
		// Clearing the panel flags first means the CheckButtonStates call at the end of init sees
		// every panel as closed.
		ResetLogic();
		
		// On AR platforms a stored AR preference switches straight into AR. setAR toggles, so this
		// only enters AR while the camera is not already DEVICECAM.
		if ( !Platform.AR() ){
			Debug.LogWarning("Vuforia doesn't support standalone versions. There's no AR in Windows, Mac and Linux.");
			RemoveARButton();
		}else{
		    if (AppPlayerPrefs.AR)
		        setAR();
		}

		// Leaving the visor while in the device camera turns AR off through ForceCloseAR.
		VisorActivity.instance.OnExitVisorTrigger += ForceCloseAR; //if the user press back in the AR Camera  

		// marker2 found and lost events recompute the buttons, because marker visibility decides
		// whether unfold and oblique are blocked in the AR edge rules.
		if (Platform.AR() && GameObject.Find("marker2")){
			GameObject.Find("marker2").GetComponent<MyTrackableEventHandler>().onTrackableFoundTrigger += new MyTrackableEventHandler.onTrackableFound(CheckButtonStates);
			GameObject.Find("marker2").GetComponent<MyTrackableEventHandler>().onTrackableLostTrigger += new MyTrackableEventHandler.onTrackableLost(CheckButtonStates);
		}

		// marker1 appears only at runtime, so its trackable events are hooked in OnMarker1Created
		// rather than here.
		markerCreator.onCreateMarker1Trigger += OnMarker1Created;	
		markerCreator.onRemoveMarker1Trigger += OnMarker1Removed;

		//if the geometry is animating, we can't open a panel, can't fold from unfold, can't change unfold, etc.
		GeometryVisorActivity.instance.currentGeometry.OnAnimationBeginTrigger += BlockButtons;
		// All buttons stay blocked while the geometry animates; the finish event recomputes them
		// from the geometry's new state.
		GeometryVisorActivity.instance.currentGeometry.OnAnimationFinishTrigger += ResetButtons;

		//if we're waiting for a tip, block the buttons
		VisorActivity.instance.OnShowTipTrigger += BlockButtons;
		VisorActivity.instance.OnHideTipTrigger += ResetButtons;

		OnSwitchObliqueTrigger += VisorActivity.instance.VisorGUI_Control.ProcessObliqueSwitch;

		// Draws the initial states from the now-reset flags and the current geometry.
		CheckButtonStates();
	}

	//---------------

	public override void finish(){
		// Removes each handler added in init, so a later init does not subscribe them a second
		// time.
		OnSwitchObliqueTrigger -= VisorActivity.instance.VisorGUI_Control.ProcessObliqueSwitch;
		VisorActivity.instance.OnExitVisorTrigger -= ForceCloseAR;
			
		GeometryVisorActivity.instance.currentGeometry.OnAnimationBeginTrigger -= BlockButtons;
		GeometryVisorActivity.instance.currentGeometry.OnAnimationFinishTrigger -= ResetButtons;
		
		VisorActivity.instance.OnShowTipTrigger -= BlockButtons;
		VisorActivity.instance.OnHideTipTrigger -= ResetButtons;

		markerCreator.onCreateMarker1Trigger -= OnMarker1Created;		
		markerCreator.onRemoveMarker1Trigger -= OnMarker1Removed;

		if (Platform.AR() && GameObject.Find("marker2")){
			GameObject.Find("marker2").GetComponent<MyTrackableEventHandler>().onTrackableFoundTrigger -= CheckButtonStates;
			GameObject.Find("marker2").GetComponent<MyTrackableEventHandler>().onTrackableLostTrigger -= CheckButtonStates;
		}

		// ResetButtons already recomputes once. ResetLogic then clears the flags, and the last
		// CheckButtonStates redraws the bar from those cleared flags.
		ResetButtons();
		ResetLogic();
		CheckButtonStates();

	}


	//---------------

	private void Start(){
		// The strings must match the handler method names below, because ButtonSendMessage
		// receives them as message names.
		configureAllButtons (this.gameObject, "descriptionButtonMethod", "unfoldButtonMethod", "formulaButtonMethod", "obliqueButtonMethod", "arButtonMethod");
	}

	//----------------
		
	public void configureAllButtons(GameObject parent, string definitionButtonMethod, string unfoldButtonMethod, string formulaButtonMethod, string obliqueButtonMethod, string arButtonMethod){
		// Each button must carry a ButtonSendMessage component; its target and message are
		// overwritten here.
		ButtonSendMessage scriptDescription = descriptionButton.GetComponent<ButtonSendMessage>();	
		scriptDescription.target = parent;
		scriptDescription.message = definitionButtonMethod;
		
		ButtonSendMessage scriptOpen = unfoldButton.GetComponent<ButtonSendMessage>();	
		scriptOpen.target = parent;
		scriptOpen.message = unfoldButtonMethod;	

		ButtonSendMessage scriptFormula = formulaButton.GetComponent<ButtonSendMessage>();	
		scriptFormula.target = parent;
		scriptFormula.message = formulaButtonMethod;
		
		ButtonSendMessage scriptOblique = obliqueButton.GetComponent<ButtonSendMessage>();	
		scriptOblique.target = parent;
		scriptOblique.message = obliqueButtonMethod;

		ButtonSendMessage scriptAR = arButton.GetComponent<ButtonSendMessage>();	
		scriptAR.target = parent;
		scriptAR.message = arButtonMethod;
	}

	//----------------------
		
	private void descriptionButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0f, false,1f);

		// Opening the description closes the formula panel first. In the BLOCKED state neither
		// branch runs, but the bar is still locked below.
		if (descriptionState == ButtonState.INACTIVE){ //open
			VisorActivity.instance.closeFormulaPanel();
			VisorActivity.instance.openDescriptionPanel();
			SetButton("description", ButtonState.ACTIVE);
		}
		else if (descriptionState == ButtonState.ACTIVE){ //close
			VisorActivity.instance.closeDescriptionPanel();
			SetButton("description", ButtonState.INACTIVE);
		}
		// Buttons stay locked until the panel tween ends. The handler is taken off before it is
		// added, so it is subscribed once however often the button is pressed.
		BlockButtons();
		VisorActivity.instance.OnPanelTweenFinishTrigger -= ProcessPanelTweenFinish;
		VisorActivity.instance.OnPanelTweenFinishTrigger += ProcessPanelTweenFinish;
	}

	private void formulaButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0f, false,1f);

		// Mirrors the description handler: opening the formula closes the description panel.
		if (formulaState == ButtonState.INACTIVE){ 
			VisorActivity.instance.closeDescriptionPanel();
			VisorActivity.instance.openFormulaPanel();
			SetButton("formula", ButtonState.ACTIVE);
		}
		else if (formulaState == ButtonState.ACTIVE){ 
			VisorActivity.instance.closeFormulaPanel();
			SetButton("formula", ButtonState.INACTIVE);
		}
		// As with the description button, the bar stays locked until the panel tween ends, with
		// the handler subscribed only once.
		BlockButtons();
		VisorActivity.instance.OnPanelTweenFinishTrigger -= ProcessPanelTweenFinish;
		VisorActivity.instance.OnPanelTweenFinishTrigger += ProcessPanelTweenFinish;
	}

	private void unfoldButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0f, false,1f);
		
		// The stored state flips, but unfold() is called either way. CheckButtonStates then
		// rebuilds the unfold state from the geometry's folding flags, so the state set here
		// stands only if those flags agree.
		if (unfoldState == ButtonState.INACTIVE){ 
			SetButton("unfold", ButtonState.ACTIVE);
		}
		else if (unfoldState == ButtonState.ACTIVE){ 
			SetButton("unfold", ButtonState.INACTIVE);
		}
		
		GeometryVisorActivity.instance.currentGeometry.unfold();
		
		CheckButtonStates();
	}

	private void obliqueButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0f, false,1f);
		
		// Both branches swap the model, close the panels instantly and recompute. After the
		// recompute, oblique stays ACTIVE only while isOblique is true, the geometry is folded and
		// no panel is animating.
		if (obliqueState == ButtonState.INACTIVE){ 
			SwitchOblique();
			SetButton("oblique", ButtonState.ACTIVE);
			VisorActivity.instance.closeAllPanelsInstantly();
			ResetButtons();
			CheckButtonStates();
		}
		else if (obliqueState == ButtonState.ACTIVE){ 
			SwitchOblique();
			SetButton("oblique", ButtonState.INACTIVE);
			VisorActivity.instance.closeAllPanelsInstantly();
			ResetButtons();
			CheckButtonStates();
		}
	}

	private void arButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle, 0f, false,1f);
		// setAR chooses entering or leaving AR from the camera state, so each press toggles.
		setAR();
	}

	/// <summary>
	/// Ends the lock that the panel buttons set. It stays subscribed, so every later panel tween
	/// also triggers a recompute.
	/// </summary>
	private void ProcessPanelTweenFinish(){
		UnblockAllButtons();
		CheckButtonStates();
	}
			
	/// <summary>
	/// Button names are lowercase strings shared by every method here; an unknown name changes
	/// nothing.
	/// </summary>
	private void SetButton(string which, ButtonState to){
		if (which == "description"){
			descriptionState = to;
			SetButtonUI("description",descriptionState);
		}
		else if (which == "unfold"){
			unfoldState = to;
			SetButtonUI("unfold",unfoldState);
		}		
		else if (which == "formula"){
			formulaState = to;
			SetButtonUI("formula",formulaState);
		}
		else if (which == "oblique"){
			obliqueState = to;
			SetButtonUI("oblique",obliqueState);
		}
		else if (which == "ar"){
			arState = to;
			SetButtonUI("ar",arState);
		}				
	}
	
	private void SwitchOblique(){
        // The current geometry's obliqueID names the model to switch to; an empty lookup result is
        // only logged before the switch is attempted.
        string nextModel = GeometryVisorActivity.instance.currentGeometry.geometry.obliqueID;
        GameObject geom = GeometryData.getGeometryObject(nextModel);
        if (geom == null) Debug.LogError("Couldn't retrieve the GeometryData for the id: " + nextModel + " when switching to oblique/regular.");
        GeometryVisorActivity.instance.switchToOblique(geom);
		// Flipped after the switch, so every call alternates between the regular and oblique
		// state.
		isOblique = !isOblique;
			
		if (OnSwitchObliqueTrigger != null)
			OnSwitchObliqueTrigger();
	}

	private void ForceCloseAR(){
		// Only in DEVICECAM does setAR take its leave-AR branch, so this never turns AR on.
		if (AugmentedRealityActivity.camState == AugmentedRealityActivity.CAMSTATE.DEVICECAM)
			setAR();
	}

	/// <summary>
	/// Disables the collider so presses stop arriving and tints the sprite; the background, shadow
	/// and separator keep whatever they showed.
	/// </summary>
	private void blockButton(string which, bool unblock = false){
		if (which == "description"){
			descriptionButton.GetComponent<BoxCollider>().enabled = false;
			descriptionSprite.color = GeometryBarActivity.instance.blockedColor;
		}
		else if (which == "formula"){
			formulaButton.GetComponent<BoxCollider>().enabled = false;
			formulaSprite.color = GeometryBarActivity.instance.blockedColor;

		}
		else if (which == "oblique"){
			obliqueButton.GetComponent<BoxCollider>().enabled = false;
			obliqueSprite.color = GeometryBarActivity.instance.blockedColor;
		}
		else if (which == "unfold"){
			unfoldButton.GetComponent<BoxCollider>().enabled = false;
			unfoldSprite.color = GeometryBarActivity.instance.blockedColor;
		}	
		else if (which == "ar"){
			arButton.GetComponent<BoxCollider>().enabled = false;
			arSprite.color = GeometryBarActivity.instance.blockedColor;
		}
	}
	
	/// <summary>
	/// Only the visuals are reset; the stored states stay as they were.
	/// </summary>
	public void resetSelectButton(){
		deselectButton("description");
		deselectButton("unfold");
		deselectButton("formula");
		deselectButton("oblique");
		deselectButton("ar");
	}

	/// <summary>
	/// Hooks marker1's trackable events once the builder has created it, so finding or losing that
	/// marker recomputes the buttons.
	/// </summary>
	private void OnMarker1Created(){
		GameObject marker = GameObject.Find("marker1");
		if (marker != null){
			MyTrackableEventHandler te = marker.GetComponent<MyTrackableEventHandler>();
			te.onTrackableFoundTrigger += CheckButtonStates;
			te.onTrackableLostTrigger += CheckButtonStates;
		}		
	}

	/// <summary>
	/// Undoes the subscriptions made in OnMarker1Created when the builder removes marker1.
	/// </summary>
	private void OnMarker1Removed(){
		MyTrackableEventHandler te = GameObject.Find("marker1").GetComponent<MyTrackableEventHandler>();
		te.onTrackableFoundTrigger -= CheckButtonStates;
		te.onTrackableLostTrigger -= CheckButtonStates;
	}


	//----------------
	public void SetButtonUI(string which, ButtonState state){
		if (state == ButtonState.ACTIVE){ //selected	
			selectButton(which);
		}
		else if (state == ButtonState.INACTIVE){ //deselected 			
			deselectButton(which);
		}
		else if (state == ButtonState.BLOCKED){
			blockButton(which);
		}
	}
	//------------

	public void selectButton(string which){
		if (which == "description"){
			descriptionButton.GetComponent<BoxCollider>().enabled = true;
			descriptionSprite.color = Color.white;
			descriptionBackground.SetActive(true);
			descriptionShadow.SetActive(true);
			
			formulaBackground.SetActive(false);
			formulaShadow.SetActive(false);
		}
		else if (which == "unfold"){
			unfoldButton.GetComponent<BoxCollider>().enabled = true;
			unfoldSprite.color = Color.white;
			unfoldBackground.SetActive(true);
			
			if (descriptionState == ButtonState.ACTIVE){
				unfoldSeparator.SetActive(true);
				unfoldShadow.SetActive(false);
			}else{
				unfoldSeparator.SetActive(false);
				unfoldShadow.SetActive(true);
			}
			
			obliqueBackground.SetActive(false);
			obliqueShadow.SetActive(false);
		}
		else if (which == "formula"){
			formulaButton.GetComponent<BoxCollider>().enabled = true;
			formulaSprite.color = Color.white;
			formulaBackground.SetActive(true);
		
			if (unfoldState == ButtonState.ACTIVE){
				formulaSeparator.SetActive(true);
				formulaShadow.SetActive(false);
			}else{
				formulaSeparator.SetActive(false);
				formulaShadow.SetActive(true);
			}
			
			descriptionBackground.SetActive(false);
			descriptionShadow.SetActive(false);
		}
		
		else if (which == "oblique"){
			obliqueButton.GetComponent<BoxCollider>().enabled = true;
			obliqueSprite.color = Color.white;
			obliqueBackground.SetActive(true);
		
			if (formulaState == ButtonState.ACTIVE){
				obliqueSeparator.SetActive(true);
				obliqueShadow.SetActive(false);
			}else{
				obliqueSeparator.SetActive(false);
				obliqueShadow.SetActive(true);
			}
			
			unfoldBackground.SetActive(false);
			unfoldShadow.SetActive(false);
		}
		
		else if (which == "ar"){
			arButton.GetComponent<BoxCollider>().enabled = true;
			arSprite.color = Color.white;
			arBackground.SetActive(true);
			
			if (obliqueState == ButtonState.ACTIVE){
				arSeparator.SetActive(true);
				arShadow.SetActive(false);
			}else{
				arSeparator.SetActive(false);
				arShadow.SetActive(true);
			}
		}

		else{
			resetSelectButton();
		}			
	}

	//-------------

	public void deselectButton(string which){
		if (which == "description"){
			descriptionButton.GetComponent<BoxCollider>().enabled = true;
			descriptionSprite.color = GeometryBarActivity.instance.dynamicColor;
			descriptionBackground.SetActive(false);
			descriptionShadow.SetActive(false);
		}
		else if (which == "formula"){
			formulaButton.GetComponent<BoxCollider>().enabled = true;
			formulaSprite.color = GeometryBarActivity.instance.dynamicColor;
			formulaBackground.SetActive(false);
			formulaShadow.SetActive(false);
			formulaSeparator.SetActive(false);
		}
		
		else if (which == "oblique"){
			obliqueButton.GetComponent<BoxCollider>().enabled = true;
			obliqueSprite.color = GeometryBarActivity.instance.dynamicColor;
			obliqueBackground.SetActive(false);
			obliqueShadow.SetActive(false);
			obliqueSeparator.SetActive(false);
		}
		
		else if (which == "unfold"){
			unfoldButton.GetComponent<BoxCollider>().enabled = true;
			unfoldSprite.color = GeometryBarActivity.instance.dynamicColor;
			unfoldBackground.SetActive(false);
			unfoldShadow.SetActive(false);
			unfoldSeparator.SetActive(false);
		}
		
		else if (which == "ar"){
			arButton.GetComponent<BoxCollider>().enabled = true;
			arSprite.color = GeometryBarActivity.instance.dynamicColor;
			arBackground.SetActive(false);
			arShadow.SetActive(false);
			arSeparator.SetActive(false);
		}
		
	}

    public void setAR()
    {
        // Enter AR: store the preference, switch mode, start scanning, and attach the geometry to
        // marker1 if a marker is already defined.
        if (AugmentedRealityActivity.camState != AugmentedRealityActivity.CAMSTATE.DEVICECAM)
        {
            AppPlayerPrefs.AR = true;

            // Context
            AugmentedRealityActivity.instance.toggleMode("AR");
            ClickPlayActivity.instance.init();
            ClickPlayActivity.instance.StartScanning();

            //shows the geometry scaled, using the attached marker  
            if (ClickPlayActivity.instance.isMarkerDefined)
            {
                GeometryVisorActivity.instance.attachToMarker1();
            }
            else
            {                
            }

            // CheckButtonStates reads the preference saved above, so the AR button comes out
            // ACTIVE; the explicit SetButton keeps it ACTIVE.
            CheckButtonStates();
            SetButton("ar", ButtonState.ACTIVE);
            VisorActivity.instance.closeAllPanelsInstantly(); //close infopanels

        }
        else
        {
			// Leaving AR removes the marker1 found handler while the marker still exists.
			if (GameObject.Find("marker1")){
				GameObject.Find("marker1").GetComponent<MyTrackableEventHandler>().onTrackableFoundTrigger -= CheckButtonStates;
			}

            AppPlayerPrefs.AR = false;

            // Context
            AugmentedRealityActivity.instance.toggleMode("noAR");
            ClickPlayActivity.instance.finish();

            // Restores the standalone view: detach from the marker, reset the transform, show the
            // children and reactivate the geometry.
            GeometryVisorActivity.instance.DettachGeometry();
            GeometryVisorActivity.instance.ResetGeometryTransform();
            GeometryVisorActivity.instance.currentGeometry.showChild();

            GeometryVisorActivity.instance.currentGeometry.gameObject.SetActive(true);

            CheckButtonStates();
            SetButton("ar", ButtonState.INACTIVE);

            //adjust camera
            StartCoroutine(ResetCameraAfterAR());
        }
    }

	/// <summary>
	/// Runs a tenth of a second after leaving AR. It zeroes the AR camera's local position and
	/// rotation, then refits an unfolded figure to the view.
	/// </summary>
	IEnumerator ResetCameraAfterAR()
	{
        yield return new WaitForSeconds(0.1f);
		AugmentedRealityActivity.instance._ARCameraGO.transform.localPosition = new Vector3(0,0,0);
		AugmentedRealityActivity.instance._ARCameraGO.transform.localEulerAngles = new Vector3(0,0,0);

		if (!GeometryVisorActivity.instance.currentGeometry.isFolded()){
			GeometryVisorActivity.instance.currentGeometry.adjustUnfoldedFigureToView();
		}
	}

	public void RemoveARButton(){
		// Deactivates the whole button object, so it disappears rather than showing as blocked.
		arButton.SetActive(false);
	}
	
	//----------
	public void BlockButtons(){
		SetButton("description", ButtonState.BLOCKED);
		SetButton("unfold", ButtonState.BLOCKED);
		SetButton("formula", ButtonState.BLOCKED);
		SetButton("oblique", ButtonState.BLOCKED);
		SetButton("ar", ButtonState.BLOCKED);
	}
	
	/// <summary>
	/// Every state becomes INACTIVE, which through deselectButton also re-enables each collider.
	/// </summary>
	public void UnblockAllButtons(){
		SetButton("description", ButtonState.INACTIVE);
		SetButton("unfold", ButtonState.INACTIVE);
		SetButton("formula", ButtonState.INACTIVE);
		SetButton("oblique", ButtonState.INACTIVE);
		SetButton("ar", ButtonState.INACTIVE);
	}

	/// <summary>
	/// Worked example: a folded, animated geometry with a formula and an obliqueID, no panels open
	/// and AR off. Unfold passes the block test, but the ACTIVE rule needs an unfolded geometry, so
	/// it stays INACTIVE. Formula and oblique stay INACTIVE and AR is INACTIVE. Unfold that
	/// geometry and unfold becomes ACTIVE while oblique becomes BLOCKED.
	/// </summary>
	public void CheckButtonStates () {
		UnblockAllButtons();		
				 			
			MonoGeometry curGeometry = GeometryVisorActivity.instance.currentGeometry;
			
			//Panels states
			if (VisorActivity.instance.isPanelDescriptionOpen){
				SetButton("description", ButtonState.ACTIVE);
			}
			if (curGeometry.isFolding()){
				SetButton("description", ButtonState.BLOCKED);
			}		
			
			
			// The ACTIVE rule below can override this block. A non-animated geometry that is
			// neither folding nor folded, with no panel animation, ends up ACTIVE.
			if (!curGeometry.isAnimated || curGeometry.isFolding()){
				//if it's not animated the button will not work, and if it's folding it will not have the reverse animation so...
				SetButton("unfold", ButtonState.BLOCKED);
			}
			if (!curGeometry.isFolding() && !curGeometry.isFolded() && !VisorActivity.instance.isPanelAnimation){
				SetButton("unfold", ButtonState.ACTIVE);
			}
			
			if (VisorActivity.instance.isPanelFormulaOpen && !VisorActivity.instance.isPanelAnimation){
				SetButton("formula", ButtonState.ACTIVE);
			}
			
			
			if (!curGeometry.geometry.hasFormula || curGeometry.isFolding() ){
				SetButton("formula", ButtonState.BLOCKED);
			}


			// Oblique is usable only for a folded geometry whose obliqueID is not empty.
			if (curGeometry.geometry.obliqueID == string.Empty || !GeometryVisorActivity.instance.currentGeometry.isFolded()){//the folded condition solves the problem of an oblique button activate after wheel animation begins
				SetButton("oblique", ButtonState.BLOCKED);
			}
			
			if (isOblique && !VisorActivity.instance.isPanelAnimation && curGeometry.isFolded()){
				SetButton("oblique", ButtonState.ACTIVE);
			}

			// The AR button follows the stored preference; the checks below can still block it.
			if (!AppPlayerPrefs.AR)
			    SetButton("ar", ButtonState.INACTIVE);
			else if (AppPlayerPrefs.AR)
			    SetButton("ar", ButtonState.ACTIVE);
			
			if (!Platform.AR()){
				SetButton("ar", ButtonState.BLOCKED);
				RemoveARButton();
			}	
			
			if (curGeometry.isFolding())
				SetButton("ar", ButtonState.BLOCKED);
			
			
			// Passes true unless the geometry is folding.
			if ( !curGeometry.isFolding()){
				VisorActivity.instance.VisorGUI_Control.BlockTipsButton(true);
			}else{
				VisorActivity.instance.VisorGUI_Control.BlockTipsButton(false);
			}
			
			
			//edge condition
			if (Platform.AR()){
				GameObject marker1 = GameObject.Find("marker1");
				GameObject marker2 = GameObject.Find("marker2");
			if (ClickPlayActivity.instance.state == Activity.State.OPENED) {
				if (ClickPlayActivity.instance.isUDT) {
					if (!ClickPlayActivity.instance.isMarkerDefined){
							SetButton("unfold", ButtonState.BLOCKED);
							SetButton("oblique", ButtonState.BLOCKED);
					}else if (ClickPlayActivity.instance.isMarkerDefined && marker1 != null && !marker1.GetComponent<MyTrackableEventHandler>().warper_visible){
							SetButton("unfold", ButtonState.BLOCKED);
							SetButton("oblique", ButtonState.BLOCKED);
					}
				}else if (!ClickPlayActivity.instance.isUDT  && !marker2.GetComponent<MyTrackableEventHandler>().warper_visible){
					SetButton("unfold", ButtonState.BLOCKED);
					SetButton("oblique", ButtonState.BLOCKED);
				}	
			}
			}			

	}
		
	/// <summary>
	/// CheckButtonStates unblocks everything itself, so the explicit unblock just before it changes
	/// nothing.
	/// </summary>
	public void ResetButtons(){
		UnblockAllButtons();
		CheckButtonStates();
	}


	/// <summary>
	/// Only flags change here: no panel is closed, no model is switched and no button is redrawn.
	/// </summary>
	public void ResetLogic(){
		isOblique = false;
		VisorActivity.instance.isPanelDescriptionOpen = false;
		VisorActivity.instance.isPanelFormulaOpen = false;
		VisorActivity.instance.isPanelAnimation = false;
	}
	
}
