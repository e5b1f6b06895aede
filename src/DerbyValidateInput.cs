/*
 * Restricts what can be typed into an InputField according to inputType, and reacts to each text
 * change by normalising zeros, unlocking the next field in a chain, and moving focus forward.
 * Start hooks MyValidate into per-character validation and CheckForZero into value changes.
 * MyValidate sends each typed character to one rule method, which returns it, a replacement, or
 * '\0' to reject it. CheckForZero then parses the text, enables or clears the field to the right
 * for tagged box fields, and advances the selection once the character limit is reached.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class DerbyValidateInput : MonoBehaviour
{
    public DerbyInputTypes inputType;
    Match match;

    public void Start()
    {
        // When onValidateInput returns '\0' the InputField drops the typed character; any other
        // returned char is inserted in its place, which lets the Z mode substitute characters.
        GetComponent<InputField>().onValidateInput += delegate (string input, int charIndex, char addedChar)
        {
            return MyValidate(input, charIndex, addedChar);
        };
        // The value handed to this listener is not used; the field's current text is read again
        // instead.
        GetComponent<InputField>().onValueChanged.AddListener(delegate (string valueText)
        {
            CheckForZero(this.GetComponent<InputField>().text);
        });
    }

    private char MyValidate(string inputString, int characterIndex, char charToValidate)
    {
        // Input types not listed in this switch let every character through unchanged.
        switch (inputType)
        {
            case DerbyInputTypes.PositiveIntegers:
                charToValidate = CheckForPositiveIntegers(characterIndex, charToValidate);
                break;

            case DerbyInputTypes.PositiveIntegersWithoutPreceding0:
                charToValidate = CheckForPositiveIntegersExceptPreceding0(characterIndex, charToValidate);
                break;

            case DerbyInputTypes.PositiveIntegersWithZCharacter:
                charToValidate = CheckForPositiveIntegersWithZCharacter(inputString, characterIndex, charToValidate);
                break;

        }
        return charToValidate;
    }

    private char CheckForPositiveIntegers(int characterIndex, char charToValidate)
    {
        // On a one-character string this pattern matches only an ASCII digit 0–9, so letters,
        // signs and separators are all rejected.
        match = Regex.Match(charToValidate.ToString(), @"([0-9]+)");
        if (!match.Success)
        {
            charToValidate = '\0';
        }
        return charToValidate;
    }
    private char CheckForPositiveIntegersExceptPreceding0(int characterIndex, char charToValidate)
    {
        match = Regex.Match(charToValidate.ToString(), @"([0-9]+)");
        if (!match.Success)
        {
            return '\0';
        }
        // Only a 0 typed as the first character is refused; typing 0 after a 5, for example, still
        // gives 50.
        if(charToValidate == '0' && characterIndex==0)
        {
            return '\0';
        }
        return charToValidate;
    }

    private char CheckForPositiveIntegersWithZCharacter(string inputString, int characterIndex, char charToValidate)
    {
        // 0, z and Z all become Z, so Z stands in for zero and is the only non-digit that gets
        // through.
        if (charToValidate == 'Z' || charToValidate == 'z' || charToValidate == '0')
        {
            charToValidate = 'Z';
        }
        match = Regex.Match(charToValidate.ToString(), @"([0-9]+)");
        // Each character may appear only once. With the text 12, typing 1 is rejected and typing 0
        // is stored as Z, and after that a further 0 or z is rejected because Z is already
        // present.
        if (!inputString.Contains(charToValidate.ToString()))
        {
            if (!match.Success)
            {
                if (charToValidate != 'Z')//Allow user to add Z but no other custom input
                {
                    charToValidate = '\0';
                }
            }
            return charToValidate;
        }
        return '\0';
    }

    void CheckForZero(string inputString)
    {
        // Strips leading zeros by round-tripping the text through int: 012 becomes 12, while 0 or
        // 000 empties the field.
        if (inputType == DerbyInputTypes.PositiveIntegersWithoutPreceding0 && inputString != string.Empty)
        {
            if (int.Parse(inputString) == 0)
            {
                this.GetComponent<InputField>().text = string.Empty;
            }
            else
            {
                this.GetComponent<InputField>().text = int.Parse(inputString).ToString();
            }
        }
        // In a chain of box fields, the field to the right stays locked until this one is filled;
        // shortening or emptying this field clears that neighbour and disables it again.
        if (this.gameObject.tag == "BoxCombinationsInputField")
        {
            Selectable nextChild;
            if ((nextChild = this.GetComponent<InputField>().FindSelectableOnRight()) != null)
            {
                // A field with a limit of 2 or less counts as filled with any one character; a
                // longer field must reach exactly its characterLimit.
                if (this.GetComponent<InputField>().characterLimit <= 2)
                {
                    if (this.GetComponent<InputField>().text.Length > 0)
                    {
                       nextChild.GetComponent<InputField>().interactable = true;                            
                    }
                    else
                    {
                        nextChild.GetComponent<InputField>().text = string.Empty;
                        nextChild.GetComponent<InputField>().interactable = false;
                    }
                }
                else if (this.GetComponent<InputField>().text.Length == this.GetComponent<InputField>().characterLimit)
                {
                    nextChild.GetComponent<InputField>().interactable = true;
                }
                else
                {
                    nextChild.GetComponent<InputField>().text = string.Empty;
                    nextChild.GetComponent<InputField>().interactable = false;
                }
            }
        }
        // Focus advances once the limit is reached, but only if a right neighbour exists. Children
        // of an object named Vertical move down instead, and fall back to the right when there is
        // no field below.
        if (this.GetComponent<InputField>().text.Length >= this.GetComponent<InputField>().characterLimit)
        {
            Selectable nextChild;
            if ((nextChild = this.GetComponent<InputField>().FindSelectableOnRight()) != null)
            {
                Selectable nextVerticalChild;
                if (this.transform.parent.name == "Vertical" && (nextVerticalChild = this.GetComponent<InputField>().FindSelectableOnDown()) != null)
                {
                    DerbyMainScript.eventSystem.SetSelectedGameObject(nextVerticalChild.gameObject);
                }
                else
                {
                    DerbyMainScript.eventSystem.SetSelectedGameObject(nextChild.gameObject);
                }
            }
        }
    }
}
