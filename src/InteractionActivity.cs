/*
 * Handles touch input on the visor. On press it raycasts through the UI camera to see whether an
 * object tagged BlockVisor should block rotation, and through the main camera to record where a
 * touch on a face began. On release, a touch that stayed within the threshold toggles the hit
 * face's selection. While the touch is held and has moved past the threshold, it rotates the
 * geometry that GeometryVisorActivity last reported through its change trigger. touchPrevious and
 * touchStart carry positions from frame to frame.
 */
using UnityEngine;
using quarolio.pelvezo.utils;

public class InteractionActivity : MonoBehaviour
{
	const bool debugMode = true;
	/// <summary>
	/// Multiplier on the normalized drag delta: a horizontal move of 0.05 passes 20 to
	/// rotateFromCenter around (0,-1,0).
	/// </summary>
	const float rotationFactor = 400;

	RaycastHit hit;
	Ray ray;
    Camera cam;

		
	RaycastHit hitNgui;
	Ray rayNgui;
	Camera camNgui;

	protected Vector3 touchPrevious = new Vector3 (0, 0, 0);
	private Vector3 touchCurrent    = new Vector3 (0, 0, 0);
	private Vector3 touchStart      = new Vector3 (0, 0, 0);

	private float faceSelectionThreshold;
	public float minPinchSpeed = 5.0F;
	public float varianceInDistances = 5.0F;

	private GameObject geo;

	private bool blockRotation;
	void Start ()
	{
		// Get initial click
		touchPrevious = (Vector3)InputBase.GetTouchPosition (0, InputBase.Normalize.ASPECT_RATIO_X_AXIS);

		// Definir un umbral para detectar si el simple touch es para rotar o para seleccionar una superficie
		if (Platform.PC ()) {
			// The threshold is compared with a squared pixel distance, so 2 allows about 1.4
			// pixels of movement on PC and 350 about 18.7 pixels elsewhere.
			faceSelectionThreshold = 2f;
		} else {
			faceSelectionThreshold = 350f;
		}

		// Assigned with =, which replaces any other handler already on the visor's trigger.
		GeometryVisorActivity.instance.OnChangedGeometryTrigger = SwitchGeometry;
		
		camNgui = GameObject.Find ("/UI Root/Camera").camera;
	}


	void Update ()
	{
		if (InputBase.GetTouchPress ()) {
			blockRotation = false;
			touchPrevious = (Vector3)InputBase.GetTouchPosition (0, InputBase.Normalize.ASPECT_RATIO_X_AXIS);
			// Rays use this raw pixel position, while touchPrevious is kept in normalized units
			// for rotation.
			touchCurrent = (Vector3)InputBase.GetTouchPosition (InputBase.Normalize.NO);
			
			
			ray = Camera.main.ScreenPointToRay (touchCurrent);
			
			rayNgui = camNgui.ScreenPointToRay(touchCurrent);
			if (Physics.Raycast (rayNgui, out hitNgui)) {
				Printer.Log ("Raycast en camera NGUI: "+hitNgui.collider.gameObject.name);
				// A press on a UI object tagged BlockVisor disables rotation until the next press.
				if (hitNgui.collider.gameObject.tag == "BlockVisor") {
					blockRotation = true;
				}
			}
			if (Physics.Raycast (ray, out hit)) {
				Printer.Log ("Raycast en camera normal: "+hit.collider.gameObject.name);
				if (hit.collider.gameObject.tag == "GeometryFace") {
					// touchStart is updated only when the press lands on a face; otherwise it
					// keeps its previous value.
					touchStart = (Vector3)InputBase.GetTouchPosition (InputBase.Normalize.NO);
				}
			}
		}


		if (InputBase.GetTouchRelease ()) {
			touchCurrent = (Vector3)InputBase.GetTouchPosition (InputBase.Normalize.NO);
			
			if (Mathf.Abs (Vector3.SqrMagnitude (touchStart - touchCurrent)) <= faceSelectionThreshold) {
				ray = Camera.main.ScreenPointToRay (touchCurrent);
				if (Physics.Raycast (ray, out hit)) {
					if (hit.collider.gameObject.tag == "GeometryFace") {
						SelectableFace sf = hit.collider.gameObject.GetComponent<SelectableFace> ();
						sf.isSelected = !sf.isSelected;
					}
				}
			}

		}
		
		// The held-drag check measures from touchStart using Input.mousePosition rather than
		// InputBase.
		if (InputBase.GetTouchHeld () && geo != null
		   && !blockRotation
		   && Mathf.Abs (Vector3.SqrMagnitude (touchStart - Input.mousePosition)) > faceSelectionThreshold) {
			
			
			
			MonoGeometry geoComp = geo.GetComponent<MonoGeometry> ();

			geoComp.rotateFromCenter (new Vector3 (0, -1f, 0), (InputBase.GetTouchPosition (0, InputBase.Normalize.ASPECT_RATIO_X_AXIS).x - touchPrevious.x) * rotationFactor);
			geoComp.rotateFromCenter (new Vector3 (1f, 0f, 0f), (InputBase.GetTouchPosition (0, InputBase.Normalize.ASPECT_RATIO_X_AXIS).y - touchPrevious.y) * rotationFactor);
			
			// She changes the value accorrding to the new touch currect
			touchPrevious = (Vector3)InputBase.GetTouchPosition (0, InputBase.Normalize.ASPECT_RATIO_X_AXIS);
			// Zeroing touchStart after a rotation makes the later threshold checks, including the
			// release check, measure from the screen origin.
			touchStart = Vector3.zero;
		}
	}
	
	//SE EJECUTA SI DETECTA EL EVENTO "OnChangedGeometryTrigger"
	void SwitchGeometry ()
	{
		geo = GeometryVisorActivity.instance.currentGeometry.gameObject;
	}
}
