/*
 * Places two helper bars across the screen width once, on Awake. The width is converted to UIRoot
 * units and split into three equal parts, with any sidebar's width taken out first. Both bars are
 * positioned relative to a centred origin.
 */
using UnityEngine;

public class HorizontalSeparator : MonoBehaviour {
	private float screenWidth;

	private float span;
	private float horizontalCorrection;
	public Transform helperBarLeft, helperBarRight;
	public UIRoot root;
	public float sidebarWidth, helperHeight;
	public bool isThereSidebar, isSidebarOnRightSide;

	void Awake () {
		screenWidth = GetScreenWidth ();

		if (isThereSidebar) {
			span = (screenWidth - sidebarWidth) / 3.0f;

			if (isSidebarOnRightSide) {
				horizontalCorrection = (screenWidth + sidebarWidth) / 2.0f;
			} else {
				horizontalCorrection = (screenWidth + sidebarWidth) / 2.0f;
			}			
		} else {
			span = screenWidth / 3.0f;
			horizontalCorrection = screenWidth / 2.0f;
		}

		// Worked example with no sidebar and a width of 1280: span is about 426.7 and the
		// correction is 640. The right bar lands at 213.3 and the left bar at -213.3. The x scale
		// is set to zero and the y scale to helperHeight.
		helperBarRight.localPosition = new Vector3 (screenWidth - span - horizontalCorrection, 0);		
		helperBarLeft.localPosition = new Vector3 (screenWidth - span * 2 - horizontalCorrection, 0);
		helperBarLeft.localScale = new Vector3 (0, helperHeight);
		helperBarRight.localScale = new Vector3 (0, helperHeight);
	}

	/// <summary>
	/// Scales the real pixel width by activeHeight divided by the real height. For example, a
	/// 1920x1080 screen with an activeHeight of 720 gives 1280.
	/// </summary>
	private float GetScreenWidth(){
		float realHeight = Screen.height;
		float realWidth = Screen.width;
		
		float manifestedHeight = root.activeHeight;

		// GameObjects need to be scaled to match real screen size
		float objectSize = manifestedHeight / realHeight;
		float manifestedWidth = realWidth * objectSize;

		return manifestedWidth;
	}
}
