using UnityEngine;

/// <summary>
/// <c>BarConfigurationLearn</c> class
/// Configuration for buttons on Bar when Learn UI is on
/// New buttons configurations are achieved implementing BarConfiguration in new subclasses
/// </summary>
public class BarConfigurationLearn : BarConfiguration
{
	private const string languageSheet = "ExerciseMatrix";

	private GameObject graphButton;

	private void Awake()
	{
		graphButton = Extensions.FindChildByName(transform, "GraphButton").gameObject;
	}

	private void Start()
	{
		// The button is wired in Start, after Awake has found GraphButton.
		configureAllButtons();
	}

	public override void init()
	{

	}
	
	public override void finish()
	{

	}
	
	//graphButtonMethod
	private void graphButtonMethod() {
		// The graph activity is opened before the learn menu is hidden.
		FamilyGraphActivity.instance.init();
		GeometryLearnMenuActivity.instance.LearnMenuGUI_Control.hide();
	}
	
	//In BarConfigurationLearn.cs provide a method for each clickable button on the Learn UI
	private void configureAllButtons()
	{
		ButtonSendMessage buttonSendMessage_Graph= graphButton.GetComponent<ButtonSendMessage>();
		// The button's message is sent to this object by name, so the string must match
		// graphButtonMethod.
		buttonSendMessage_Graph.target = this.gameObject;
		buttonSendMessage_Graph.message = "graphButtonMethod";
	}
	
}
