/// <summary>
/// Told by an Observable when something it watches changes.
/// </summary>
public interface Observer
{
	void setObservable(Observable observable);
	void update(object obj);
}
