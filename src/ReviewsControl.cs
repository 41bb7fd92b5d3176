/*
 * Two button handlers: one opens a mail link with an empty body, the other opens the app's store
 * page through the Android market: URI scheme.
 */
using UnityEngine;



using Object = UnityEngine.Object;

public class ReviewsControl : MonoBehaviour {

    public GameObject validationMenu;
	
	public void OpenSendEmail()
    {
        Application.OpenURL("mailto:info@studio.example?subject=Info&body=");
    }

    public void OpenStoreReview()
    {
        Application.OpenURL("market://details?id=com.example.geometry.ar");
    }
}
