/*
 * Wraps this object 11100 units in local x whenever its world x passes 5140 either way, so it
 * loops along a strip.
 */
using UnityEngine;

public class CoverMoreGames : MonoBehaviour {

	void Update () {
	    if (transform.position.x > 5140){
            Debug.LogWarning(transform.position.x);
            transform.localPosition = new Vector3(transform.localPosition.x - 11100, transform.localPosition.y, transform.localPosition.z);
	    }else if (transform.position.x < -5140){
	        transform.localPosition = new Vector3(transform.localPosition.x + 11100, transform.localPosition.y, transform.localPosition.z);
	    }
	}
}
