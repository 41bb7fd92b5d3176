/*
 * An on-screen numeric keypad held as a static instance. Awake finds its child buttons by name and
 * wires each one to call PressButton with its Buttons value, or Close for the close button.
 * SetInput shows the pad and binds a UILabel, PressButton edits that label's text, and Close hides
 * the pad and unbinds the label. Presses that arrive while no label is bound are ignored.
 */
using UnityEngine;

public class Numpad : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so the last pad to wake replaces any earlier one. instance stays null
	/// until some Awake has run.
	/// </summary>
	protected static Numpad _instance;

    /// <summary>
    /// Values travel as ints through ButtonSendMessage. MAX_VALUES is not wired to any button.
    /// </summary>
    public enum Buttons
    {
        NUM1 = 0,
        NUM2 = 1,
        NUM3 = 2,
        NUM4 = 3,
        NUM5 = 4,
        NUM6 = 5,
        NUM7 = 6,
        NUM8 = 7,
        NUM9 = 8,
        NUM0 = 9,
        DOT = 10,
        BACK = 11,
        MAX_VALUES = 12,
    };

    private UILabel input;
    private ButtonSendMessage closeButton;
    private GameObject button1;
    private GameObject button2;
    private GameObject button3;
    private GameObject button4;
    private GameObject button5;
    private GameObject button6;
    private GameObject button7;
    private GameObject button8;
    private GameObject button9;
    private GameObject button0;
    private GameObject buttonDot;
    private GameObject buttonBack;

    /// <summary>
    /// Set together with input, so PressButton only reads a label that SetInput supplied.
    /// </summary>
    private bool hasInput;

	public static Numpad instance{
		get{
			return _instance;
		}
	}

	void Awake ()
    {
		_instance = this;
        // Children are looked up by the names "CLOSE", "0" to "9", "DOT" and "BACK". This code
        // assumes every one of them exists.
        closeButton = closeButton ?? this.transform.FindChildByName("CLOSE").GetComponent<ButtonSendMessage>();
        closeButton.Set(this.gameObject, "Close", null);
        button1 = button1 ?? this.transform.FindChildByName("1").gameObject;
        button2 = button2 ?? this.transform.FindChildByName("2").gameObject;
        button3 = button3 ?? this.transform.FindChildByName("3").gameObject;
        button4 = button4 ?? this.transform.FindChildByName("4").gameObject;
        button5 = button5 ?? this.transform.FindChildByName("5").gameObject;
        button6 = button6 ?? this.transform.FindChildByName("6").gameObject;
        button7 = button7 ?? this.transform.FindChildByName("7").gameObject;
        button8 = button8 ?? this.transform.FindChildByName("8").gameObject;
        button9 = button9 ?? this.transform.FindChildByName("9").gameObject;
        button0 = button0 ?? this.transform.FindChildByName("0").gameObject;
        buttonDot = buttonDot ?? this.transform.FindChildByName("DOT").gameObject;
        buttonBack = buttonBack ?? this.transform.FindChildByName("BACK").gameObject;

        // Each key sends its own enum value, which is what the switch in PressButton matches on.
        button1.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM1);
        button2.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM2);
        button3.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM3);
        button4.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM4);
        button5.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM5);
        button6.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM6);
        button7.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM7);
        button8.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM8);
        button9.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM9);
        button0.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.NUM0);
        buttonDot.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.DOT);
        buttonBack.GetComponent<ButtonSendMessage>().Set(this.gameObject, "PressButton", (int)Buttons.BACK);
	}
	
	private void Close()
    {
        // Hidden by setting alpha only; the pad object stays active.
        this.GetComponent<UIWidget>().alpha = 0.0f;
        this.UnsetInput();
	}

    public void SetInput(UILabel input)
    {
        this.GetComponent<UIWidget>().alpha = 1.0f;
        this.input = input;
        this.hasInput = true;
	}

    public void UnsetInput()
    {
        this.hasInput = false;
        this.input = null;
	}

    /// <summary>
    /// Digits and the dot are appended only while the text has fewer than 5 characters, so at most
    /// 5 fit. For example, after "12.34" further digits are ignored.
    /// </summary>
    public void PressButton(int button)
    {
        if (this.hasInput)
        {
            // This unbraced if covers only the switch. The BACK check below runs even when the
            // field is full, so deleting still works.
            if (this.input.text.Length < 5)
            switch (button)
            {
                case (int)Buttons.NUM0: 
                    input.text += "0";
                    break;
                case (int)Buttons.NUM1:
                    input.text += "1";
                    break;
                case (int)Buttons.NUM2:
                    input.text += "2";
                    break;
                case (int)Buttons.NUM3:
                    input.text += "3";
                    break;
                case (int)Buttons.NUM4:
                    input.text += "4";
                    break;
                case (int)Buttons.NUM5:
                    input.text += "5";
                    break;
                case (int)Buttons.NUM6:
                    input.text += "6";
                    break;
                case (int)Buttons.NUM7:
                    input.text += "7";
                    break;
                case (int)Buttons.NUM8:
                    input.text += "8";
                    break;
                case (int)Buttons.NUM9:
                    input.text += "9";
                    break;
                case (int)Buttons.DOT:
                    // Rejects a leading dot and a second dot: both "" and "1.2" stay unchanged.
                    if (!input.text.Contains(".") && this.input.text.Length > 0)
                    {
                        input.text += ".";
                    }
                    break;
            }
            if (button == (int)Buttons.BACK && this.input.text.Length > 0)
            {
                // Drops the last character. Empty text is left alone.
                this.input.text = this.input.text.Substring(0, this.input.text.Length - 1);
            }
        }
    }
}
