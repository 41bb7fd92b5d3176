// Stands in for NGUI's controls: UIToggle, UIInput, UIScrollView, UIRoot, UIDragDropItem.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A check box: a click flips it; toggles of the same group (not 0) are exclusive.</summary>
public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();

	/// <summary>The toggle whose onChange is running.</summary>
	public static UIToggle current;

	public int group;
	public bool startsActive;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mValue, mStarted;

	/// <summary>Before Start the value is startsActive; a group keeps one toggle on.</summary>
	public bool value
	{
		get { return mStarted ? mValue : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) set(value);
		}
	}

	void OnEnable() { list.Add(this); }

	void OnDisable() { list.Remove(this); }

	void Start()
	{
		mStarted = true;
		mValue = !startsActive;
		set(startsActive);
	}

	/// <summary>A click flips the value unless the toggle's collider is off.</summary>
	void OnClick()
	{
		Collider c = NGUITools.find<Collider>(gameObject);
		if (enabled && (c == null || c.enabled)) value = !value;
	}

	void set(bool state)
	{
		if (mValue == state) return;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.set(false);
		mValue = state;
		UIToggle before = current;
		current = this;
		EventDelegate.Execute(onChange);
		current = before;
	}
}

/// <summary>A text field: its text is set by code or by the host; each change fires onChange.</summary>
public class UIInput : MonoBehaviour
{
	/// <summary>The input whose onChange is running.</summary>
	public static UIInput current;
	/// <summary>The input that has the keyboard focus.</summary>
	public static UIInput selection;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public Color activeTextColor = Color.white;
	public Color caretColor = new Color(1f, 1f, 1f, 0.8f);
	public Color selectionColor = new Color(1f, 0.875f, 0.553f, 0.5f);

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mValue == value) return;
			mValue = value;
			UIInput before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

/// <summary>A scrolled, clipped area. Nothing is clipped here, so scrolling only keeps its settings.</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	/// <summary>Scrolls back to the start of the content.</summary>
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
