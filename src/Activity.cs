using UnityEngine;

/// <summary>
/// Base of every screen controller: open/close state, registration with the ActivityManager and
/// the cached scene lookup behind each subclass's instance.
/// </summary>
public abstract class Activity : MonoBehaviour
{
	public enum State { OPENING, OPENED, CLOSING, CLOSED }

	protected State _state = State.CLOSED;

	public State state
	{
		get { return _state; }
	}

	protected State setState
	{
		set { _state = value; }
	}

	#region static accesors
	/// <summary>
	/// Returns the cached activity, or finds the scene object called name and caches its Activity.
	/// </summary>
	protected static Activity getInstanceFromParent(string name, ref Activity cache)
	{
		if (cache == null)
			cache = GameObject.Find(name).GetComponent<Activity>();
		return cache;
	}
	#endregion

	/// <summary>
	/// Refuses an activity that is not closed; otherwise the manager records it in its history.
	/// </summary>
	public virtual bool init()
	{
		if (_state != State.CLOSED)
			return false;
		ActivityManager.getInstance().register(this);
		return true;
	}

	/// <summary>
	/// Refuses an activity already closed; otherwise the manager is told it closes.
	/// </summary>
	public virtual bool finish()
	{
		if (_state == State.CLOSED)
			return false;
		ActivityManager.getInstance().unregister(this);
		return true;
	}

	// Stops Update.
	protected void freeze()
	{
		enabled = false;
	}

	// Resumes Update.
	protected void unfreeze()
	{
		enabled = true;
	}
}
