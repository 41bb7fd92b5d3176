/*
 * Sends the configured message name to the target object when the button is clicked, passing the
 * id from the FamilyBoxScript on this button's parent.
 */
using UnityEngine;

public class FamilyButtonSendMessage : MonoBehaviour
{

    public GameObject target;
    public string message = string.Empty;
    public string geoId = string.Empty;

    void OnClick()
    {
        if (target == null)
        {
            Debug.LogError("Button: " + this.name + " Trying to send a message without target");
            return;
        }

        // A missing target, or a null or empty message, only logs an error and sends nothing.
        if (message != string.Empty && message != null)
        {
            target.SendMessage(message, this.transform.parent.GetComponent<FamilyBoxScript>().id);
        }
        else
        {
            Debug.LogError("Button: " + this.name + " Trying to send an empty message");
            return;
        }
    }
}
