/// <summary>
/// Tells its attached observers (Observer.update) when something changes.
/// </summary>
public interface Observable
{
	void Attach(Observer observer);
}
