/*
 * Gates navigation behind a three-digit check. It shows three random digits as localized words,
 * and EnterValidationNumber collects three taps before triggering the Close animation; if any
 * digit differs, the stored destination is cleared. EndCloseMenu opens the destination only if it
 * survived and was set with SetDestinationURL, then resets the entered digits and the display.
 * OnEnable draws new digits and clears isURL, so SetDestinationURL must be called after the menu
 * is enabled.
 */
using UnityEngine;

using UnityEngine.UI;

using System;

using Object = UnityEngine.Object;

public class ValidationMenu : MonoBehaviour {

    public Text numbersTexts;

    public Text textField;

    private Animator animator;

    private string destinationString;
        
    private string numberOne;

    private string numberTwo;

    private string numberThree;

    private string enterNumberOne;

    private string enterNumberTwo;

    private string enterNumberThree;

    private bool isURL;

    void Start ()
    {
        animator = transform.GetComponent<Animator>();
        // Start runs after the first OnEnable, so on first activation the digits are drawn twice
        // and this set is the one shown.
        ChangeNumbers();
    }

    void OnEnable()
    {
        ChangeNumbers();

        isURL = false;
    }

    private void ChangeNumbers()
    {
        // Range with int bounds excludes the upper bound, so each digit is 0 to 8. The digit text
        // also forms the end of the localization key.
        numberOne = UnityEngine.Random.Range(0, 9).ToString();
        numberTwo = UnityEngine.Random.Range(0, 9).ToString();
        numberThree = UnityEngine.Random.Range(0, 9).ToString();

        numbersTexts.text = String.Format("{0}, {1}, {2}", Language.Get("number" + numberOne, "Brivirix"), Language.Get("number" + numberTwo, "Brivirix"), Language.Get("number" + numberThree, "Brivirix"));
    }

    public void SetDestination(string destinationString)
    {
        this.destinationString = destinationString;
        isURL = false;
    }

    public void SetDestinationURL(string destinationString)
    {
        this.destinationString = destinationString;
        isURL = true;
    }

    public void EnterValidationNumber(string number)
    {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);
        // A slot counts as free when it is null or empty, which covers both the initial nulls and
        // the empty strings set by EndCloseMenu.
        if (string.IsNullOrEmpty(enterNumberOne))
        {
            enterNumberOne = number;
            textField.text = "*";
        }
        else if (string.IsNullOrEmpty(enterNumberTwo))
        {
            enterNumberTwo = number;
            textField.text = "**";
        }
        else
        {
            textField.text = "***";

            enterNumberThree = number;

            // Compared as strings, so the buttons must pass the same text that ToString produced,
            // such as "3".
            if (numberOne != enterNumberOne || numberTwo != enterNumberTwo || numberThree != enterNumberThree)
            {
                destinationString = string.Empty;
            }

            animator.SetTrigger("Close");
        }
    }

    public void CloseMenu()
    {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0.0f, false, 1.0f);
        // Clearing the destination makes EndCloseMenu close without opening anything.
        destinationString = string.Empty;
        animator.SetTrigger("Close");
    }

    public void EndCloseMenu()
    {
        // A destination set by SetDestination is never opened here; it is only cleared.
        if (!string.IsNullOrEmpty(destinationString) && isURL)
        {
            Application.OpenURL(destinationString);
        }

        destinationString = string.Empty;

        enterNumberOne = string.Empty;
        enterNumberTwo = string.Empty;
        enterNumberThree = string.Empty;

        textField.text = string.Empty;

        transform.gameObject.SetActive(false);
    }
}
