/*
 * Lists a shape's translated parts and their descriptions, rebuilding a reused dictionary from
 * subIDs on each call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Composition {
	public string id;
	private string translationsSheet = "Compositions";
	public IList<string> subIDs = new List<string>();
	private Dictionary<string, string> subCompositions = new Dictionary<string, string>();

	public string Name {
		get {
			return Language.Get(id, translationsSheet);
		}
	}

	/// <summary>
	/// Each call clears and refills the same dictionary instance, so a result kept from an earlier
	/// call changes too. Duplicate translated names make Add throw.
	/// </summary>
	public Dictionary<string, string> getElements() {
		subCompositions.Clear ();
		foreach (string itemID in subIDs) {
			subCompositions.Add(Language.Get(itemID, translationsSheet), Language.Get(itemID+"d", translationsSheet));
		}
		return subCompositions;
	}
}
