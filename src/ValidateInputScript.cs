/*
 * Restricts what can be typed into the InputField on the same GameObject, according to the
 * inputType chosen in the inspector. A per-character validator returns the typed char, a
 * replacement char, or '\0', which InputField treats as a rejected key. A value-changed listener
 * then clears the field whenever its whole text parses to zero.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;


public class ValidateInputScript : MonoBehaviour
{
    public InputTypes inputType;
    /// <summary>
    /// Holds only the most recent regex result.
    /// </summary>
    Match match;
    public void Start()
    {
        InputField inputField = GetComponent<InputField>();
        //This method will be called when we change input in every charcter input
        inputField.onValidateInput += delegate (string input, int charIndex, char addedChar) { return MyValidate(input, charIndex, addedChar); };

        //This method  will be called when we change input other than character input.
        GetComponent<InputField>().onValueChanged.AddListener(delegate { CheckForZero(GetComponent<InputField>().text); });
    }

    private char MyValidate(string inputString, int characterIndex, char charToValidate)
    {
        // Any other InputTypes value passes the character through unchanged.
        switch (inputType)
        {
            case InputTypes.PositiveIntegers:
                charToValidate = CheckForPositiveIntegers(characterIndex, charToValidate);
                break;
            case InputTypes.PositiveIntegersExceptPreceding0:
                charToValidate = CheckForPositiveIntegersExceptPreceding0(characterIndex, charToValidate);
                break;
            case InputTypes.PositiveIntegersWithZCharacter:
                charToValidate = CheckForPositiveIntegersWithZCharacter(characterIndex, charToValidate);
                break;
        }
        return charToValidate;
    }

    private char CheckForPositiveIntegers(int characterIndex, char charToValidate)
    {
        // The string is a single character, so this accepts exactly the ASCII digits 0 to 9 and
        // rejects everything else.
        match = Regex.Match(charToValidate.ToString(), "([0-9]+)");
        if (!match.Success)
        {
            charToValidate = '\0';

        }
        return charToValidate;
    }

    private char CheckForPositiveIntegersExceptPreceding0(int characterIndex, char charToValidate)
    {
        match = Regex.Match(charToValidate.ToString(), "([0-9]+)");
        if (!match.Success)
        {
            int backChar = '\0';
            charToValidate = (char)backChar;
            return (char)backChar;
        }
        else if (charToValidate == '0' && characterIndex == 0)
        {
            int backChar = '\0';
            charToValidate = (char)backChar;
            return (char)backChar;
        }
        return charToValidate;
    }

    private char CheckForPositiveIntegersWithZCharacter(int characterIndex, char charToValidate)
    {
        match = Regex.Match(charToValidate.ToString(), "([0-9]+)");
        if (!match.Success)
        {
            // 'z' or 'Z' is accepted only as the first character and is stored upper-case;
            // anywhere else it is rejected like any other non-digit.
            if (charToValidate == 'Z' || charToValidate == 'z')
            {
                if (characterIndex == 0)
                {
                    int backChar = 'Z';
                    charToValidate = (char)backChar;
                    return (char)backChar;
                }
            }
            int backChar1 = '\0';
            charToValidate = (char)backChar1;
            return (char)backChar1;
        }
        else if (charToValidate == '0' && characterIndex == 0)
        {
            int backChar = 'Z';
            charToValidate = (char)backChar;
            return (char)backChar;
        }
        return charToValidate;
    }

    void CheckForZero(string inputString)
    {
        // Empty text is skipped. "0", "00" and "-0" all parse to zero and are cleared; "Z" fails
        // to parse and stays.
        if (inputString != string.Empty)
        {
            int value;
            if (int.TryParse(inputString, out value) && value == 0)
            {
                GetComponent<InputField>().text = string.Empty;
            }
        }
    }
}
