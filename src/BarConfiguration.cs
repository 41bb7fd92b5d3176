using UnityEngine;

/// <summary>
/// The bar's buttons for one kind of screen. The bar inits the configuration it shows and
/// finishes it when another replaces it.
/// </summary>
public abstract class BarConfiguration : MonoBehaviour
{
	public abstract void init();

	public abstract void finish();
}
