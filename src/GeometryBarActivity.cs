using UnityEngine;

/// <summary>
/// Esta clase se encarga de gestionar la barra de geometria, que se encarga de gestionar los botones de la barra superior.
/// La idea es coger el trozo de barra que es una de las configuraciónes(es donde esta el zoom por ejemplo) y se mete dentro de la barra principal
/// para montar el conjunto.
/// </summary>
public class GeometryBarActivity : BaseBarActivity {
	//Singleton:
	protected static Activity _instance;
	/// <summary>
	/// Entries line up with Configurations by index. Slot 0 ("-") belongs to NONE and is never
	/// loaded.
	/// </summary>
	private string[] confNames = new string[]{"-", "BarConfigurationVisor", "BarConfigurationExerciseMatrix","BarConfigurationLearn" };
	public enum Configurations {
		NONE,
		VISOR,
		EXERCISE_MATRIX,
        LEARN,
		MAX_CONFIGURATIONS
	}
	
	public static GeometryBarActivity instance {
		get { return (GeometryBarActivity) getInstanceFromParent("GeometryBarActivity", ref _instance); }
	}
	
	void Awake() {
		GetBaseStuff();
		this.configurations = new GameObject[(int) Configurations.MAX_CONFIGURATIONS];
		this.configurations[(int) Configurations.NONE] = null;
		// The loop starts at 1 because NONE has no prefab. Each other configuration is loaded from
		// Resources and attached under the bar.
		for(int i = 1; i < (int) Configurations.MAX_CONFIGURATIONS; i++) {
			this.configurations[i] = NGUITools.AddChild(this.barGUI.gameObject, Resources.Load(this.confNames[i]) as GameObject);
		}
	}

	protected override void FillColors(){
		this.backgroundColor = new Color32(0, 65, 127, 255);
		this.baseColor       = new Color32(0, 104, 204, 255);
		this.alternateColor  = new Color32(0, 65, 127, 255);
		this.dynamicColor    = Color.white;
		this.highlightColor  = new Color32(255, 155, 55, 255);
		this.selectedColor   = new Color32(0, 104, 204, 255);
		this.blockedColor    = new Color32(0, 41, 73, 255);
	}
	
	/// <summary>
	/// Searchs the configuration and loads the bar with them.
	/// </summary>
	/// <param name="isBackButton">If set to <c>true</c> is back button.</param>
	/// <param name="conf">Conf.</param>
	/// <param name="alternateBaseColor">If set to <c>true</c> uses the alternate base color.</param>
	public override void LoadConfiguration(
		bool isBackButton, 
		int conf = (int) Configurations.NONE, 
        bool alternateBaseColor = false
	) {
		base.LoadConfiguration(isBackButton, conf, alternateBaseColor);
		// The LEARN configuration forces an opaque background and restores the shadow after the
		// base setup runs.
		if(conf == (int) Configurations.LEARN) {
			this.barGUI.backgroundSprite.alpha = 1f;
			this.barGUI.shadowSprite.alpha = this.shadowAlpha;
		}
	}
}
