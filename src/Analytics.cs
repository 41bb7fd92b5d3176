/// <summary>
/// Logs each screen and event through Printer (category ANALYTICS); nothing is sent.
/// </summary>
public class Analytics
{
	private static Analytics _instance = null;

	public static Analytics GetInstance()
	{
		if (_instance == null)
			_instance = new Analytics();
		return _instance;
	}

	public void Begin()
	{
		Printer.Log("Analytics begin", Printer.Filter.ANALYTICS);
	}

	public void SendScreen(string screen)
	{
		Printer.Log("Screen: " + screen, Printer.Filter.ANALYTICS);
	}

	public void SendEvent(string category, string action, string label = null)
	{
		Printer.Log("Event: " + category + " / " + action + (label == null ? "" : " / " + label), Printer.Filter.ANALYTICS);
	}
}
