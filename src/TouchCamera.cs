/*
 * Orbits the camera around a target using touch input. One finger rotates. Two fingers only count
 * toward a zoom lock. Three fingers pan an offset whose length is clamped to maxOffsetDistance.
 * Each LateUpdate rebuilds the position from the target, the rotation, the smoothed distance and
 * the offset. Two clicks that hit something within one second switch the target, and the camera
 * then glides to it.
 */
using UnityEngine;
using System.Collections;

public class TouchCamera : MonoBehaviour {

	public Transform target;
	public Vector3 targetOffset;

	/// <summary>
	/// These are accumulated Euler angles. zDeg is never changed here, so it stays zero.
	/// </summary>
	private float xDeg;
	private float yDeg;
	private float zDeg;

	private Vector3 position;

	/// <summary>
	/// Init replaces this with the real distance to the target. The value 5 only places a target
	/// that Init has to create.
	/// </summary>
	float distance = 5.0f;
	float maxDistance = 40;
	float minDistance = 3;
	int zoomRate = 40;
	float panSpeed = 0.3f;	
	float dampening = 10;

	private float currentDistance;
	private float desiredDistance;

	private Quaternion currentRotation;
	private Quaternion desiredRotation;
	private Quaternion rotation;

	float maxOffsetDistance = 10.0f;

	/// <summary>
	/// Holds the deltas from the first frame of a touch. Later deltas are measured against it, and
	/// it is reset once all fingers lift.
	/// </summary>
	private float ini_touch_x = 0.0f;
	private float ini_touch_y = 0.0f;

	private float this_touch_x = 0.0f;
	private float this_touch_y = 0.0f;
	private float distance_prev = 0.0f;
	private float zoom_value = 0.0f;
	private float t = 0.0f;
	private GameObject prevObjectSelected;

	private bool b_change_target = false;

	private float peso = 8.0f;
	/// <summary>
	/// Holds "none", "zoom" or "pan". A gesture held for more than 10 frames in a row locks out the
	/// other gestures.
	/// </summary>
	private string blocked_action = "none";

	private bool b_active_zoom = true;
	private bool b_active_pan = true;
	private bool b_active_rot = true;

	private int cnt_zoom = 0;
	private int cnt_pan = 0;

	private bool b_first_touch = true;

	#region GETSET
	public void enableZoom(bool is_active) {
		b_active_zoom = is_active;
	}

	public void enableRot(bool is_active) {
		b_active_rot = is_active;
	}

	public void enablePan(bool is_active) {
		b_active_pan = is_active;
	}

	public void resetPanOffset() {
		targetOffset = new Vector3 (0f, 0f, 0f);
	}
	#endregion

	/// <summary>
	/// Shifts the angle by a single turn only when it lies beyond ±360. For example, 370 becomes
	/// 10, but 730 becomes 370.
	/// </summary>
	private static float limitAngle(float angle) {
		if(angle < -360F) { angle += 360F; }
		if(angle > 360F) { angle -= 360F; }
		return angle;
	}

	/// <summary>
	/// Start and OnEnable both call this. It syncs the distances and rotations to the current
	/// transform, so re-enabling the camera causes no jump.
	/// </summary>
	void Init(){
		//if transform is not assinged 
		if (!target) {
			GameObject go = new GameObject("CameraTarget");
			go.transform.position = transform.position + (transform.forward * distance);
			target = go.transform;
		}

		distance = Vector3.Distance(transform.position, target.position);
		currentDistance = distance;
		desiredDistance = distance;

		position = transform.position;
		rotation = transform.rotation;
		currentRotation = transform.rotation;
		desiredRotation = transform.rotation;

		// Vector3.Angle is unsigned, so these start between 0 and 180.
		xDeg = Vector3.Angle(Vector3.right, transform.right);
		yDeg = Vector3.Angle(Vector3.up, transform.up);

	}

	/// <summary>
	/// The first hit stores the object and starts a one-second timer that clears it. A hit inside
	/// that second retargets the Main Camera to whatever the second click hit, even a different
	/// object.
	/// </summary>
	void checkSelectedObject(){
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit[] hits;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			hits = Physics.RaycastAll (ray, 1000);

			if (hits.Length > 0) {
				RaycastHit hit = hits [0];
				if (prevObjectSelected == null) {
					prevObjectSelected = hit.transform.gameObject;
					StartCoroutine ("doubleClickTimer");
				} else {
					GameObject.Find("Main Camera").GetComponent<TouchCamera>().target = hit.transform;
					b_change_target = true;
					prevObjectSelected = null;
					targetOffset = new Vector3(0f,0f,0f);
					StopCoroutine ("doubleClickTimer");
				}
			}	
		}
	}

	void Start(){
		Init ();
	}

	void OnEnable () {
		Init();
	}

	IEnumerator doubleClickTimer(){
		yield return new WaitForSeconds (1f);
		prevObjectSelected = null;
	}

	void LateUpdate() {

		if (!b_change_target) {
			if (Input.touchCount == 0) {
				blocked_action = "none";
				cnt_zoom = 0;
				cnt_pan = 0;
			}

			if (Input.touchCount == 1 && b_active_rot) {
				if (blocked_action == "none" || blocked_action == "rotation") {
					Touch touch = Input.GetTouch (0);

					this_touch_x = touch.deltaPosition.x;
					this_touch_y = touch.deltaPosition.y;
					if (b_first_touch) {
						ini_touch_x = touch.deltaPosition.x;
						ini_touch_y = touch.deltaPosition.y;
						b_first_touch = false;
					}

					// For example, a delta of 10 with a first delta of 2 adds 4 to xDeg.
					peso = 0.5f;
					xDeg += (this_touch_x - ini_touch_x) * peso;
					yDeg -= ((this_touch_y - ini_touch_y) * peso);

					yDeg = limitAngle (yDeg);

					desiredRotation = Quaternion.Euler (yDeg, xDeg, zDeg);
					currentRotation = transform.rotation;

					// At 60 fps, the factor deltaTime*dampening is about 0.17 of the gap per
					// frame.
					rotation = Quaternion.Lerp (currentRotation, desiredRotation, Time.deltaTime * dampening);
					transform.rotation = rotation;
				}
			}

			if (Input.touchCount == 2 && b_active_zoom) {
				if (blocked_action == "none" || blocked_action == "zoom") {
					// The counter reaches the lock after 11 frames. Lifting every finger clears
					// the lock at once. Changing to a different finger count counts down until the
					// counter is below 1.
					if (cnt_zoom > 10) {
						blocked_action = "zoom";
					} else {
						cnt_zoom++;
						cnt_pan = 0;
					}
				}
			} else {
				if (blocked_action == "zoom") {
					cnt_zoom--;
					if (cnt_zoom < 1) {
						blocked_action = "none";
					}
				}
			}

			if (Input.touchCount == 3 && b_active_pan) {
				if (blocked_action == "none" || blocked_action == "pan") {
					Touch touch0 = Input.GetTouch (0);
					Touch touch1 = Input.GetTouch (1);
					Touch touch2 = Input.GetTouch (2);

					Vector2 deltaPos = new Vector2 ((touch0.deltaPosition.x + touch1.deltaPosition.x + touch2.deltaPosition.x) / 3.0f, (touch0.deltaPosition.y + touch1.deltaPosition.y + touch2.deltaPosition.y) / 3.0f);

					// The shift scales with currentDistance/25 and panSpeed. At distance 25, an
					// average move of 10 shifts the offset by 3.
					Vector3 intTargetOffset = (transform.right * -deltaPos.x * (currentDistance / 25.0f) * panSpeed) + (transform.up * -deltaPos.y * panSpeed * (currentDistance / 25.0f));
					Vector3 newTargetOffset = Vector3.ClampMagnitude (targetOffset + intTargetOffset, maxOffsetDistance);
					// Applies only the clamped change, so the camera stops once the offset reaches
					// 10.
					transform.position += newTargetOffset - targetOffset;
					targetOffset = newTargetOffset;

					if (cnt_pan > 10) {
						blocked_action = "pan";
					} else {
						cnt_zoom = 0;
						cnt_pan++;
					}
				}
			} else {
				if (blocked_action == "pan") {
					cnt_pan--;
					if (cnt_pan < 1) {
						blocked_action = "none";
					}
				}
			}

			if (Input.touchCount == 0) {
				b_first_touch = true;
			}

			if (Input.touchCount < 2) {
				zoom_value = 0.0f;
				distance_prev = 0.0f;
			}
		}

		// The step is proportional to |desiredDistance|, and the result is then clamped between 3
		// and 40.
		desiredDistance -= zoom_value * Time.deltaTime * zoomRate * Mathf.Abs (desiredDistance);

		desiredDistance = Mathf.Clamp (desiredDistance, minDistance, maxDistance);
		currentDistance = Mathf.Lerp (currentDistance, desiredDistance, Time.deltaTime * dampening);

		// Uses the rotation field, which changes only while a rotation gesture is active.
		position = target.position - (rotation * Vector3.forward * currentDistance - targetOffset);

		if (!b_change_target) {
			transform.position = position;
		} else {
			// During the glide, touch handling is skipped. The glide runs until the camera is
			// within 0.05 of the new position.
			transform.position = Vector3.Lerp (transform.position, position, Time.deltaTime * 5);
			if (Vector3.Distance (transform.position, position) < 0.05f) {
				b_change_target = false;
			}
		}

		checkSelectedObject ();

	}
}
