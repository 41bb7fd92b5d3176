/*
 * Labels a family box with the upper-cased GeometryNames text for id, re-read every frame, and at
 * Start uses id itself as the sprite name of any child called FamilyIcon, found among inactive
 * children too.
 */
using UnityEngine;

public class FamilyBoxScript : MonoBehaviour {
	UILabel nameLabel;
	UISprite sprite, box;
	
	//Names
	public string id = "id";

	void Start () {
		nameLabel = GetComponentInChildren<UILabel>();

		nameLabel.text = Language.Get(id, "GeometryNames").ToUpper();

		UISprite[] sprites = GetComponentsInChildren<UISprite>(true);
		foreach(UISprite spr in sprites){
			if(spr.name == "FamilyIcon")
				spr.spriteName = id;
		}
	}
	
	void Update () {
		nameLabel.text = Language.Get(id, "GeometryNames").ToUpper();
	}
}
