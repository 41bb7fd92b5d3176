/*
 * Copies nameText and descriptionText into their UILabels on Start and again on each
 * refreshLocalization call.
 */
using UnityEngine;

public class CompositionBoxScript : MonoBehaviour
{
	public string nameText;
	public string descriptionText;
	
	public UILabel nameLabel;
	public UILabel descriptionLabel;

	// Use this for initialization
	void Start()
	{
	    nameLabel.text = nameText;
	    descriptionLabel.text = descriptionText;
	}

	/// <summary>
	/// Reassigns the stored strings, so the labels change only if those fields were updated first.
	/// </summary>
	public void refreshLocalization()
	{
	    nameLabel.text = nameText;
	    descriptionLabel.text = descriptionText;
	}	
}
