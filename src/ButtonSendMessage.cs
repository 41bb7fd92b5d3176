using UnityEngine;

/// <summary>
/// On an NGUI click, sends message to target, with param when one was set.
/// </summary>
public class ButtonSendMessage : MonoBehaviour
{
	public GameObject target;
	public string message;
	private object param;

	public void Set(GameObject target, string message, object param = null)
	{
		this.target = target;
		this.message = message;
		this.param = param;
	}

	void OnClick()
	{
		if (target == null || string.IsNullOrEmpty(message))
		{
			Debug.LogError("Button: " + this.name + " has no target or message");
			return;
		}
		if (param == null)
			target.SendMessage(message);
		else
			target.SendMessage(message, param);
	}
}
