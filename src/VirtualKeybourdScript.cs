/*
 * Shows an on-screen keyboard for the focused input field and types into it. Update checks the
 * EventSystem selection each frame. Alphanumeric or password fields bring up the letter keyboard,
 * other input fields bring up the number pad on non-mobile, and any other selection hides them,
 * except objects tagged as keyboards. The key buttons call PrintLettAndNUmb, which edits
 * currentInputfield at a tracked caret position and uses each button's object name as the key.
 * Neither keyboard appears when the FileReader value mkeyVal is zero.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class VirtualKeybourdScript : MonoBehaviour {

	#region Public Variable
	public GameObject Keybourd;
	public GameObject keyboardNumber;
	#endregion

	#region Private Variable

	public static GameObject currentGameObject;
	public static InputField currentInputfield;
	public static EventSystem current;
	/// <summary>
	/// Method name sent with SendMessage to currentGameObject when Enter is pressed; this class
	/// never assigns it or currentGameObject.
	/// </summary>
	public static string onSubmitDelegate;
	/// <summary>
	/// Tracked here so the insertion point survives the selection moving onto a key button.
	/// </summary>
	int caretposition;
	public static VirtualKeybourdScript virtualKeyboardscriptobj;
	int m_keyVisible;
	#endregion
	void Awake()
	{
	}
	void Start () {
		m_keyVisible = FileReader.m_fileReader.mkeyVal;
		virtualKeyboardscriptobj = this;
		Keybourd.SetActive (false);
		keyboardNumber.SetActive (false);
		current = EventSystem.current;
		// Selects the root object so that no input field has focus and both keyboards stay hidden
		// at start.
		current.SetSelectedGameObject (transform.root.gameObject);
	}
	public void PrintLettAndNUmb(Button letter)
	{
		// Enter selects the root, so the next Update hides the keyboard; it submits only when the
		// field has text.
		if (letter.name == "Enter")
		{
			current.SetSelectedGameObject(transform.root.gameObject);
			if (currentInputfield.text.Length > 0 && currentGameObject)
			{
				currentGameObject.SendMessage(onSubmitDelegate);
				TripleMainScript.boolSubmitVal = true;
				// onEndEdit receives an empty string, not the field's text.
				currentInputfield.onEndEdit.Invoke(string.Empty);
			}


		}
		else if (letter.name == "Backspace")
		{
			// Deletes the character before the caret. For example, "1234" with the caret at 2
			// becomes "134" with the caret at 1.
			if (currentInputfield.text.Length > 0 && caretposition > 0)
			{
				currentInputfield.GetComponentInChildren<InputField>().text = currentInputfield.GetComponentInChildren<InputField>().text.Remove(caretposition-1,1);
				caretposition -= 1;
			}
		}
		else
		{
			// With a characterLimit of 0, this check never passes, so no key types anything.
			if (currentInputfield && currentInputfield.text.Length < currentInputfield.characterLimit)
			{
				currentInputfield.selectionColor = new Color(0, 0, 0, 0);
				var newString = currentInputfield.text;
				if (newString.Length > 0)
				{
					// Inserts at the caret. For example, "12" with the caret at 1 and key "5"
					// gives "152" with the caret at 2.
					currentInputfield.text = newString.Insert(caretposition, letter.name);
				}
				else currentInputfield.text = letter.name;
				caretposition += 1;
				// Reselects the field and moves the selection anchor to the caret, so the keyboard
				// stays up and the transparent selection collapses there.
				current.SetSelectedGameObject(currentInputfield.gameObject);
				currentInputfield.selectionAnchorPosition = caretposition;
			}
		}
	}
	void Update()
	{
		if (current.currentSelectedGameObject != null)
		{
			if (current.currentSelectedGameObject.activeInHierarchy)
			{
				// Objects tagged "Keyboard", such as key buttons, leave both keyboards as they
				// are, so pressing a key does not hide them.
				if (current.currentSelectedGameObject.tag != "Keyboard")
				{
					if (current.currentSelectedGameObject.GetComponent<InputField>() == null)
					{
						Keybourd.SetActive(false);
						// Objects tagged "Num Keyboard" hide only the letter keyboard and keep the
						// number pad showing.
						if (current.currentSelectedGameObject.tag != "Num Keyboard")
                        {
                            keyboardNumber.SetActive(false);
                        }
					}
					else if (current.currentSelectedGameObject.GetComponent<InputField>().contentType == InputField.ContentType.Alphanumeric || current.currentSelectedGameObject.GetComponent<InputField>().contentType == InputField.ContentType.Password)
					{
						currentInputfield = current.currentSelectedGameObject.GetComponent<InputField>();
						// A caret of 0 reported by the field is treated as unknown and replaced
						// with the stored position.
						if(currentInputfield.caretPosition != 0)
						{
							caretposition = currentInputfield.caretPosition;
						}
						currentInputfield.caretPosition = caretposition;
						// When the keyboard first appears, the caret jumps to the end of the
						// existing text.
						if (Keybourd.activeInHierarchy == false && m_keyVisible!=0)
						{
							currentInputfield.caretPosition = caretposition = currentInputfield.text.Length;
							Keybourd.SetActive(true);
						}
					}
					else
					{
						// The number pad never appears on mobile, and in that case the number
						// field's caret is not tracked.
						if ((!Globals.isMobile) && (m_keyVisible != 0))
						{
							currentInputfield = current.currentSelectedGameObject.GetComponent<InputField>();
							if (currentInputfield.caretPosition != 0)
							{
								caretposition = currentInputfield.caretPosition;
							}
							currentInputfield.caretPosition = caretposition;
							keyboardNumber.SetActive(true);
						}
					}
				}
			}
			else
			{
				// An inactive selected object hides both keyboards, the same as having no
				// selection.
				Keybourd.SetActive(false);
				keyboardNumber.SetActive(false);
			}
		}
		else
		{
			Keybourd.SetActive(false);
			keyboardNumber.SetActive(false);
		}
	}
}
