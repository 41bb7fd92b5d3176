using UnityEngine;

/// <summary>
/// Base of every NGUI screen. A hidden screen stays active, so activities still find it by name:
/// visibility is the alpha of the screen's UIPanel.
/// </summary>
public abstract class Gui : MonoBehaviour
{
	protected virtual void Awake()
	{
	}

	/// <summary>
	/// Makes the screen visible and rewrites its texts.
	/// </summary>
	public virtual void show()
	{
		GetComponent<UIPanel>().alpha = 1f;
		refresh();
	}

	public virtual void hide()
	{
		GetComponent<UIPanel>().alpha = 0f;
	}

	/// <summary>
	/// Rewrites the screen's localized texts.
	/// </summary>
	public virtual void refresh()
	{
	}

	/// <summary>
	/// A descendant by name, inactive ones included; null when there is none.
	/// </summary>
	protected GameObject getChild(string name)
	{
		Transform child = transform.FindChildByName(name);
		return child != null ? child.gameObject : null;
	}

	protected T getComponentInChildren<T>(string childName) where T : Component
	{
		return getChild(childName).GetComponent<T>();
	}

	/// <summary>
	/// A click on button sends method to target.
	/// </summary>
	public void configureButton(GameObject button, GameObject target, string method)
	{
		ButtonSendMessage sender = button.GetComponent<ButtonSendMessage>();
		sender.target = target;
		sender.message = method;
	}
}
