/*
 * Options screen for the geometry app: it reuses OptionsActivity and, once the base init succeeds,
 * loads the bar's NONE configuration with its third flag set to true.
 */
using UnityEngine;

public class GeometryOptionsActivity : OptionsActivity {

	#region static accesors
	
	protected static Activity _instance = null;
	public static GeometryOptionsActivity instance
	{
		get
		{
			return (GeometryOptionsActivity)Activity.getInstanceFromParent("GeometryOptionsActivity",ref _instance);
		}
	}
	
	#endregion
	
	public override bool init ()
	{
		if (!base.init ()) 
			return false;
		
		GeometryBarActivity.instance.LoadConfiguration(false,(int) GeometryBarActivity.Configurations.NONE,true);
		
		return true;
	}
}
