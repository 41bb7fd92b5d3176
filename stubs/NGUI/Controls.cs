// Stands in for NGUI's controls: UIToggle, UIInput, UIScrollView, UIRoot, UIDragDropItem.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A check box: a click flips it.</summary>
public class UIToggle : MonoBehaviour
{
	/// <summary>The toggle whose onChange is running.</summary>
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue, mStarted;

	/// <summary>A change runs onChange; before Start the value is only kept, and Start runs onChange.</summary>
	public bool value
	{
		get { return mValue; }
		set
		{
			bool was = mValue;
			mValue = value;
			if (mStarted && was != value) changed();
		}
	}

	void Start()
	{
		mStarted = true;
		changed();
	}

	/// <summary>A click flips the value unless the toggle's collider is off.</summary>
	void OnClick()
	{
		Collider c = NGUITools.find<Collider>(gameObject);
		if (enabled && (c == null || c.enabled)) value = !value;
	}

	void changed()
	{
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}

/// <summary>A text field. Nothing types into it here, so its value stays empty.</summary>
public class UIInput : MonoBehaviour
{
	/// <summary>The input that has the keyboard focus.</summary>
	public static UIInput selection;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public Color activeTextColor, caretColor, selectionColor;
	public string value = "";
}

/// <summary>A scrolled, clipped area. Nothing is clipped here, so scrolling only keeps its settings.</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Vertical }

	public Movement movement;
	public UIWidget.Pivot contentPivot;

	/// <summary>NGUI scrolls back to the start of the content here; nothing is scrolled.</summary>
	public void ResetPosition() { }
}

/// <summary>The top of the UI: the virtual screen height that widget sizes are given in.</summary>
public class UIRoot : MonoBehaviour
{
	public int activeHeight = 720;
}

/// <summary>
/// Something that can be dragged onto a surface. The host drags by calling OnDragDropStart and then
/// OnDragDropRelease with the object under the drop. The collider is off while dragging.
/// </summary>
public class UIDragDropItem : MonoBehaviour
{
	protected virtual void OnDragDropStart()
	{
		Collider c = NGUITools.find<Collider>(gameObject);
		if (c != null) c.enabled = false;
	}

	protected virtual void OnDragDropRelease(GameObject surface)
	{
		Collider c = NGUITools.find<Collider>(gameObject);
		if (c != null) c.enabled = true;
	}
}
