using System.Collections.Generic;

/// <summary>
/// Keeps the history of opened activities and handles back, home and exit requests. Activities on
/// the exception list never enter the history.
/// </summary>
public class ActivityManager
{
	public delegate void onRequest();
	/// <summary>While it has subscribers, back() is handed to them instead of navigating.</summary>
	public onRequest OnBackRequestTrigger;
	/// <summary>While it has subscribers, home() is handed to them instead of popAll().</summary>
	public onRequest OnHomeRequestTrigger;
	/// <summary>Raised by exit(), and by back() at the root.</summary>
	public onRequest OnExitRequestTrigger;

	private static ActivityManager _instance;
	private List<Activity> history = new List<Activity>();
	private List<Activity> exceptions = new List<Activity>();

	public static ActivityManager getInstance()
	{
		if (_instance == null)
			_instance = new ActivityManager();
		return _instance;
	}

	public void addActivityToExceptionList(Activity activity)
	{
		exceptions.Add(activity);
	}

	/// <summary>
	/// Called by Activity.init. An activity already in the history cuts it back to itself.
	/// </summary>
	public void register(Activity activity)
	{
		if (exceptions.Contains(activity))
			return;
		int i = history.IndexOf(activity);
		if (i < 0)
			history.Add(activity);
		else
			history.RemoveRange(i + 1, history.Count - i - 1);
	}

	/// <summary>
	/// Called by Activity.finish. Only the last activity leaves the history: one closed because
	/// another opened over it stays, so back() can reopen it.
	/// </summary>
	public void unregister(Activity activity)
	{
		if (history.Count > 0 && history[history.Count - 1] == activity)
			history.RemoveAt(history.Count - 1);
	}

	/// <summary>
	/// Closes the current activity and reopens the one before it; at the root, asks to exit.
	/// </summary>
	public void back()
	{
		if (OnBackRequestTrigger != null) {
			OnBackRequestTrigger();
			return;
		}
		if (history.Count < 2) {
			exit();
			return;
		}
		closeLast();
		reopen(history[history.Count - 1]);
	}

	public void home()
	{
		if (OnHomeRequestTrigger != null)
			OnHomeRequestTrigger();
		else
			popAll();
	}

	/// <summary>
	/// Closes every activity of the history and reopens its root, the main menu.
	/// </summary>
	public void popAll()
	{
		while (history.Count > 1)
			closeLast();
		if (history.Count > 0)
			reopen(history[0]);
	}

	public void exit()
	{
		if (OnExitRequestTrigger != null)
			OnExitRequestTrigger();
	}

	private void closeLast()
	{
		Activity last = history[history.Count - 1];
		history.RemoveAt(history.Count - 1);
		last.finish();
	}

	// One left open under another (only its screen hidden) is closed first, so init accepts it.
	private void reopen(Activity activity)
	{
		activity.finish();
		activity.init();
	}
}
