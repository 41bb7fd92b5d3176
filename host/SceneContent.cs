// The few inner objects of the screens that their code reads from the scene, with the tweens' scene values.
using UnityEngine;

static class SceneContent
{
	public static void Build(Transform uiRoot)
	{
		Transform visor = uiRoot.Find("VisorGUI");
		// Each panel slides in on a TweenPosition and holds its title and its scroll view, which the panel script fills.
		Panel(visor, "PanelDescription", "ScrollviewDescription", typeof(PanelDescriptionScript), "TitleLabelDescription");
		Panel(visor, "PanelFormula", "ScrollviewFormula", typeof(PanelFormulaScript), "TitleLabelFormula", "FooterLabel");
		// The tip text and its dim sit in the tip popup.
		Children(EngineHost.CreatePlaceholder("FactPopup", visor), "FactText", "FactDim");

		// The graph's popup fades in from nothing and holds the family's name, definition and picture.
		GameObject popup = EngineHost.CreatePlaceholder("Popup", uiRoot.Find("FamilyGraphGUI"));
		popup.AddComponent<UIPanel>().alpha = 0f;
		TweenAlpha fade = popup.AddComponent<TweenAlpha>();
		fade.from = 0f;
		Children(popup, "NameLabel", "DescriptionLabel", "Sprite");

		// The matrix hint fades in from nothing and holds its label.
		GameObject hint = EngineHost.CreatePlaceholder("TutorialMatrix", uiRoot.Find("TutorialGUI"));
		TweenAlpha hintFade = hint.AddComponent<TweenAlpha>();
		hintFade.from = 0f;
		Children(hint, "TutorialLabel");
	}

	// Closed at the tween's from, open at its to: 300 units in, the width GetCanvasWidth reads.
	static void Panel(Transform visor, string panelName, string scrollName, System.Type script, params string[] labels)
	{
		GameObject panel = EngineHost.CreatePlaceholder(panelName, visor);
		Children(panel, labels);
		TweenPosition tween = panel.AddComponent<TweenPosition>();
		tween.to = new Vector3(-300f, 0f, 0f);
		GameObject scroll = EngineHost.CreatePlaceholder(scrollName, panel.transform);
		Component filler = visor.gameObject.AddComponent(script);
		System.Reflection.FieldInfo field = script.GetField("scrollview");
		Object.DestroyImmediate((GameObject)field.GetValue(filler));
		field.SetValue(filler, scroll);
	}

	static void Children(GameObject parent, params string[] names)
	{
		foreach (string name in names) EngineHost.CreatePlaceholder(name, parent.transform);
	}
}
