using UnityEngine;

namespace quarolio.pelvezo.utils
{
	/// <summary>
	/// The first touch (the mouse on desktops, which Unity also drives with the first touch).
	/// While the instance is disabled no press, hold or release is reported.
	/// </summary>
	public class InputBase : MonoBehaviour
	{
		public enum Normalize {NO, ASPECT_RATIO_X_AXIS};

		private static InputBase _instance = null;
		public static InputBase instance
		{
			get
			{
				if (_instance == null)
					_instance = new GameObject("InputBase").AddComponent<InputBase>();
				return _instance;
			}
		}

		private static bool on
		{
			get { return _instance == null || _instance.enabled; }
		}

		public static bool GetTouchPress()
		{
			return on && Input.GetMouseButtonDown(0);
		}

		public static bool GetTouchHeld()
		{
			return on && Input.GetMouseButton(0);
		}

		public static bool GetTouchRelease()
		{
			return on && Input.GetMouseButtonUp(0);
		}

		public static Vector3 GetTouchPosition(Normalize normalize)
		{
			return GetTouchPosition(0, normalize);
		}

		/// <summary>
		/// In pixels with NO; with ASPECT_RATIO_X_AXIS both axes are divided by the screen width.
		/// </summary>
		public static Vector3 GetTouchPosition(int index, Normalize normalize)
		{
			Vector3 position = index < Input.touchCount ? (Vector3)Input.GetTouch(index).position : Input.mousePosition;
			return normalize == Normalize.NO ? position : position / Screen.width;
		}
	}
}
