/*
 * Holds the geometry currently shown in the visor and places it either on screen or, in AR, on a
 * tracked marker. showGeometry resets the previous figure, sets the background and capabilities,
 * orients and positions the new figure by name and alignment, draws its edges and fires
 * OnChangedGeometryTrigger, which InteractionActivity uses to pick up the new object. In non-AR
 * the placed pose is saved as the figure's original values, and during canvas resizes Update
 * shifts the figure horizontally. In AR, Update reparents the figure to marker2 or marker1 as they
 * become visible, and init and finish add and remove the marker2-selection handlers.
 */
using System;
using UnityEngine;

public class GeometryVisorActivity : Activity
{
	public MonoGeometry currentGeometry;
	
	// Resizing functions to keep the geometry position correctly
	private static VisorActivity visAct;
	/// <summary>
	/// Set between CanvasResizeBegin and CanvasResizeEnd; while it is true and AR is off, Update
	/// repositions the geometry every frame using visAct.
	/// </summary>
	private bool updateGeometryPos = false;
   	public delegate void OnChangedGeometry();
   	/// <summary>
   	/// Invoked at the end of showGeometry, after the new figure is current and visible.
   	/// </summary>
   	public OnChangedGeometry OnChangedGeometryTrigger;
	
	/* GUI PART */
	public enum Aligment{CENTER, RIGHT, LEFT, TOP_RIGHT, TOP_LEFT}
	public enum BackgroundType { SOLID, GRADIENT }
	private Vector3 newGeoPos = new Vector3 (0f, 0f, 0f);

	/* AR managing marker1 and marker2 */
	private GameObject marker1;
	
	public delegate void onMarker2Created ();
	/// <summary>
	/// Invoked at the end of attachToMarker2, whether or not marker2 was found.
	/// </summary>
	public onMarker2Created onMarker2CreatedTrigger;
	#region             Monobehaviour methods

	#region             static accesors
	protected static	Activity _instance=null;
	public	static GeometryVisorActivity instance
	{
		get 
		{ 
			return (GeometryVisorActivity)Activity.getInstanceFromParent("GeometryVisorActivity",ref _instance);
		}
	}
	
	#endregion
	void Awake ()
	{
		// Starts null; finish, hideGeometry, DettachGeometry and Update's resize and AR paths all
		// dereference it, so a geometry must be shown first.
		currentGeometry = null;

	}
	
	// Use this for initialization
	public override bool init ()
	{
		if (!base.init ()) {
			return false;
		}

		// Handlers run in subscription order: the figure is first unparented, then reattached to
		// marker2; finish removes both.
		ClickPlayActivity.instance.clickPlayUserGUI.help.onSelectMarker2Trigger += DettachGeometryFromMarker;
		ClickPlayActivity.instance.clickPlayUserGUI.help.onSelectMarker2Trigger += attachToMarker2;
		unfreeze ();
		setState = Activity.State.OPENED;
		return true;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if (updateGeometryPos && !AppPlayerPrefs.AR) {
			newGeoPos = currentGeometry.getCenterPos ();
			// Only x is overridden: the figure is pushed left by a twelfth of the canvas width, so
			// a width of 600 gives x = -50, while y and z come from the figure's centre.
			newGeoPos.x = -Mathf.Abs (visAct.GetCanvasWidth () * 25f / 300f);
			currentGeometry.moveFromCenter (newGeoPos);
		}
			
		if (Platform.AR ()) {
			//Let's attach the geometry to a marker
			if (AugmentedRealityActivity.camState == AugmentedRealityActivity.CAMSTATE.DEVICECAM) {
				GameObject marker1GO = GameObject.Find ("marker1");
				GameObject marker2GO = GameObject.Find ("marker2");

				// marker2 takes priority over marker1; each branch also checks the figure's
				// current parent, so an attach runs once per marker change rather than every
				// frame.
				if (marker2GO != null && marker2GO.GetComponent<MyTrackableEventHandler> ().warper_visible &&
					currentGeometry.transform.parent != marker2GO.transform) {
					attachToMarker2 ();		
				}
				else if (marker1GO != null && ClickPlayActivity.instance.isMarkerDefined &&
			    currentGeometry.transform.parent != marker1GO.transform &&
			    marker1GO.GetComponent<MyTrackableEventHandler> ().warper_visible) {
					attachToMarker1 ();
				}				
			}			
		}
	}
	
	public override bool finish ()
	{
		if (!base.finish ())
			return false;
		// Resets the figure being shown, so one must have been shown before finish is called.
		instance.currentGeometry.resetGeometry();
		ClickPlayActivity.instance.clickPlayUserGUI.help.onSelectMarker2Trigger -= attachToMarker2;
		ClickPlayActivity.instance.clickPlayUserGUI.help.onSelectMarker2Trigger -= DettachGeometryFromMarker;
		setState = Activity.State.CLOSED;
		return true;
	}
	
	public void attachToMarker1 ()
	{
		if (GameObject.Find ("marker1")) {
			marker1 = GameObject.Find ("marker1");
			GameObject marker2 = GameObject.Find ("marker2");
			if(marker2 != null) {
				marker2.GetComponent<MyTrackableEventHandler>().showChild();
			}
			
			// The figure is detached and reset to the origin before it is parented to marker1 and
			// activated.
			DettachGeometry ();
			currentGeometry.transform.parent = marker1.transform;
			currentGeometry.gameObject.SetActive (true);
		}
	}
	
	public void attachToMarker2 ()
	{
		marker1 = GameObject.Find ("marker1");
		if (marker1) {
            marker1.transform.position = Vector3.zero;
            marker1.transform.eulerAngles = Vector3.zero;
		}
		
		DettachGeometry ();
        GameObject marker2 = GameObject.Find ("marker2");
		if(marker2 != null) {
			currentGeometry.transform.parent = marker2.transform;
			marker2.GetComponent<MyTrackableEventHandler>().showChild();
		}
		
		if (onMarker2CreatedTrigger!=null) {
			onMarker2CreatedTrigger();
		}
	}

	public void DettachGeometry ()
	{
		// Unparenting first makes the localPosition and rotation below world values, so the figure
		// ends at the origin with no rotation; capabilities are then reset using the AR flag.
		currentGeometry.transform.parent = null;
        currentGeometry.transform.localPosition = Vector3.zero;
        currentGeometry.transform.rotation = Quaternion.identity;

		currentGeometry.setCapabilities (!AppPlayerPrefs.AR, true, true);
	}

    public void ResetGeometryTransform ()
    {
        // Restores the values last stored through setOrigSettings, which SaveOrigValues or
        // CopyOrigValues write.
        currentGeometry.transform.localPosition = currentGeometry._origPos;
        currentGeometry.transform.localRotation = currentGeometry._origQuatRot;
        currentGeometry.transform.localScale = currentGeometry._origScale;
    }

	public void refreshTexts ()
	{
	}
	
	private void showHideInfo ()
	{
	}
	#endregion	


	#region Public interface
	public void CanvasResizeBegin(VisorActivity act) {
		updateGeometryPos = true;
		visAct = act;
	}
	
	public void CanvasResizeEnd(VisorActivity act) {
		updateGeometryPos = false;

		visAct = act;
	}
	
	public void setBackground(BackgroundType bck) {
		// The background plane exists only under the non-AR camera; when it is missing the call
		// just logs and returns.
		GameObject backgroundGO = GameObject.Find ("/noARCamera/Plane");
		if(backgroundGO == null) {
			//We are in AR mode, something wrong happened
			Debug.Log ("Couldn't find the background of the geometry visor. Most likely because we are in AR.");
			return;
		}
		// sharedMaterial is edited, so every renderer using this material changes as well, not
		// just this plane.
		Material mat = backgroundGO.GetComponent<MeshRenderer>().sharedMaterial;
		
		switch(bck) {
		case BackgroundType.SOLID: {
			mat.mainTexture = Resources.Load("Textures/visor-background-white") as Texture;
			break;
		}
		case BackgroundType.GRADIENT : {
			mat.mainTexture = Resources.Load("Textures/visor-background-gradient") as Texture;
			break;
		}
		// Any value not matched above falls back to the solid texture.
		default: {
			mat.mainTexture = Resources.Load("Textures/visor-background-white") as Texture;
			break;
		}	
		}
	}
	
	public void showGeometry(GameObject geo,bool canSelectFaces = true,bool canScale = true,bool canRotate = true,Aligment alg = Aligment.CENTER,
		float xOffset = 0f, float yOffset = 0f, float scale = 35) {
		
		
		// The previous figure is reset before currentGeometry is replaced.
		if(currentGeometry != null) {
			currentGeometry.resetGeometry();
		}	
		
		//Set visor background
		setBackground(BackgroundType.GRADIENT);
		
		// currentGeometry must be assigned before positionGeometry runs, because SaveOrigValues
		// reads currentGeometry rather than the geo argument.
		currentGeometry = geo.GetComponent<MonoGeometry>();
		currentGeometry.resetGeometry();
		currentGeometry.setCapabilities(!AppPlayerPrefs.AR,canScale,canSelectFaces);	// Scale should be disabled on AR

		//position it
		positionGeometry(geo,alg,xOffset,yOffset, scale);
		
		//show it
		geo.SetActive(true);
		// geo needs both a LineDrawer and a MonoGeometry component.
		geo.GetComponent<LineDrawer>().drawEdges();
		
		if (OnChangedGeometryTrigger!=null) {
			OnChangedGeometryTrigger();
		}
	}
	
	public void hideGeometry(bool resetGeo = true) {
		if (resetGeo) {
			// With resetGeo false the capabilities are left as they were; the figure is reset
			// either way.
			currentGeometry.setCapabilities (!AppPlayerPrefs.AR, false, false);	// Scale should be disabled on AR
		}
		currentGeometry.resetGeometry();
	}
	
	public void switchToOblique(GameObject newGeo) {
		if(currentGeometry != null) {
			// The old figure is first returned to its original pose, so newGeo copies that pose
			// rather than any rotation or scale the user applied.
			ResetGeometryTransform();
			newGeo.transform.rotation = currentGeometry.transform.rotation;
			newGeo.transform.localScale = currentGeometry.transform.localScale;
			newGeo.transform.position = currentGeometry.transform.position;
			
			// The original values are read before showGeometry replaces currentGeometry, so in AR,
			// where positionGeometry saves nothing, they can be passed on to the new figure.
			Vector3 tmpPos = currentGeometry._origPos;
			Vector3 tmpScale = currentGeometry._origScale;
			Quaternion tmpQuat = currentGeometry._origQuatRot;
			
			currentGeometry.gameObject.SetActive(false);
			this.showGeometry(newGeo);
			
			if (AppPlayerPrefs.AR) {
				//Update transform values so it doesn't mix up when reset
				CopyOrigValues(tmpPos,tmpQuat,tmpScale);
				// In AR the new figure goes to marker1 when isUDT is set and to marker2 otherwise.
				if (ClickPlayActivity.instance.isUDT) {
					attachToMarker1();
				} else {
					attachToMarker2();
				}
			}
		} else {
			Debug.LogError("Trying to switch to oblique (or non-oblique) of a null geometry");
		}
	}
	
	public GameObject getActiveGeometry () {
		return currentGeometry.gameObject;
	}
    #endregion          Public interface
	


	#region Internal auxiliar methods

	void DettachGeometryFromMarker ()
	{
		// Handler for the marker2-selection event; it only unparents the figure and leaves its
		// pose unchanged.
		instance.currentGeometry.transform.parent = null;
	}

	private void positionGeometry(GameObject geo, Aligment alg, float xOffset = 0f, float yOffset = 0f, float scale = 35, bool overwriteOrig = true) {
		// global pos and sacale setup
		geo.transform.localScale = new Vector3(scale,scale,scale);
		// Every figure starts at depth 301, the same depth used for the screen-to-world
		// conversions below.
		geo.transform.position = new Vector3(0f,0f,301f);
		
		// Order matters: 'prism_triangle' and 'pyramid_triangle' are tested before 'prism' and
		// 'pyramid', which would otherwise match them first; names containing none of the
		// substrings get the final default rotation.
		if (geo.name.Contains("prism_triangle")) {
			geo.transform.rotation = Quaternion.Euler(-14.42242f,-6.546875f,1.027383f);
		} else if (geo.name.Contains("pyramid_triangle")) { 
			geo.transform.rotation = Quaternion.Euler(3.099129f,102.0267f,-12.93762f);
		} else if (geo.name.Contains("prism")) {
			geo.transform.rotation = Quaternion.Euler(-7.291229f,-56.68793f,11.29467f);

		} else if (geo.name.Contains("hexahedron")) { 
			 geo.transform.rotation = Quaternion.Euler(-7.291229f,-56.68793f,11.29467f);
		
		} else if (geo.name.Contains("pyramid")) {
			geo.transform.rotation = Quaternion.Euler(-7.291229f,-56.68793f,11.29467f);

		} else if (geo.name.Contains("icosahedron")) {
			geo.transform.rotation = Quaternion.Euler(-40.57129f,39f,-2.87f);

		} else if (geo.name.Contains("dodecahedron")) {
			geo.transform.rotation = Quaternion.Euler(-26.97998f,6.86f,-2.930176f);

		} else if (geo.name.Contains("octahedron")) {
			geo.transform.rotation = Quaternion.Euler(-56.20001f,-80.40012f,19.00004f);

		} else {
			geo.transform.rotation = Quaternion.Euler(-7.291229f,-56.68793f,11.29467f);
		}
		
		// allignment depending on where you click to teh right/left of the screeen
		Vector3 newPosWorld = new Vector3(10f,10f,10f);
		// The non-centre cases convert a screen point to world space at depth 301 and keep the
		// figure's own z; the quarters use integer division, so on an 800x600 screen RIGHT aims at
		// (600+xOffset, 300+yOffset) and TOP_LEFT at (200+xOffset, 450+yOffset).
		switch (alg) {
		case Aligment.CENTER:
			geo.GetComponent<MonoGeometry>().centerToPoint(Camera.main.transform.position);
			break;
		case Aligment.RIGHT:
			newPosWorld = Camera.main.ScreenToWorldPoint(new Vector3(
				Camera.main.pixelWidth - Camera.main.pixelWidth / 4 + xOffset,
				Camera.main.pixelHeight / 2 + yOffset,
				301f
			));
			geo.GetComponent<MonoGeometry>().centerToPoint(new Vector3(newPosWorld.x,newPosWorld.y,geo.transform.position.z));
			break;
			
		case Aligment.LEFT:
			newPosWorld = Camera.main.ScreenToWorldPoint(new Vector3(
				Camera.main.pixelWidth / 4 + xOffset,
				Camera.main.pixelHeight / 2 + yOffset,
				301f
			));
			
			geo.GetComponent<MonoGeometry>().centerToPoint(new Vector3(newPosWorld.x,newPosWorld.y,geo.transform.position.z));
			break;
			
		case Aligment.TOP_LEFT:
			newPosWorld = Camera.main.ScreenToWorldPoint(new Vector3(
				Camera.main.pixelWidth / 4 + xOffset,
				3*Camera.main.pixelHeight / 4 + yOffset,
				301f
			));
			geo.GetComponent<MonoGeometry>().centerToPoint(new Vector3(newPosWorld.x,newPosWorld.y,geo.transform.position.z));
			break;
			
		case Aligment.TOP_RIGHT:
			newPosWorld = Camera.main.ScreenToWorldPoint(new Vector3(
				Camera.main.pixelWidth - Camera.main.pixelWidth / 4 + xOffset,
				3*Camera.main.pixelHeight / 4 + yOffset,
				301f
			));
			geo.GetComponent<MonoGeometry>().centerToPoint(new Vector3(newPosWorld.x,newPosWorld.y,geo.transform.position.z));
			break;
		}
		
		// The placed pose is stored as the original only in non-AR; in AR, callers such as
		// switchToOblique store it themselves.
		if (!AppPlayerPrefs.AR) {
			SaveOrigValues();
		}
	}
	
	private void SaveOrigValues() {
		GameObject geo = currentGeometry.gameObject;
		geo.GetComponent<MonoGeometry>().setOrigSettings(geo.transform.position,geo.transform.localScale,geo.transform.rotation);
	}
	
	private void CopyOrigValues(Vector3 pos,Quaternion rot,Vector3 scale) {
		GameObject geo = currentGeometry.gameObject;
		geo.GetComponent<MonoGeometry>().setOrigSettings(pos,scale,rot);
	}
	#endregion			// Internal
}
