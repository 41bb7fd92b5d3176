/*
 * Shows the localized GeometryNames text for id in the first child label, re-read from Language
 * every frame in Update.
 */
using UnityEngine;

public class FamilyBoxLabelScript : MonoBehaviour {
	UILabel nameLabel;
	
	//Names
	public string id = "id";

	void Start () {
		nameLabel = GetComponentInChildren<UILabel>();
		nameLabel.text = Language.Get(id, "GeometryNames");
		nameLabel.fontSize = 50;
	}
	
	void Update () {
		nameLabel.text = Language.Get(id, "GeometryNames");
	}
}
