/*
 * Holds an identifier and returns its translated text from the characteristics sheet.
 */
using UnityEngine;

public class Characteristic {
	public string id;

	private string _definition;

	private string translationsSheet = "Characteristics";

	public string Text {
		get {
			return Language.Get(id.ToString(), translationsSheet);
		}
	}
}
