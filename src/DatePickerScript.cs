/*
 * Provides a day/month/year picker built from three input fields and plus/minus buttons. Every
 * button first reads the fields back into the day, month and year integers, so typed values are
 * respected. It then steps one value and writes it back to its field. Submit only re-reads the
 * fields and builds a "day%month%year" string. Disabling the picker, for example through Cancel,
 * blanks the fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class DatePickerScript : MonoBehaviour {  
    private bool updateFlag;

    private string date;

    public int day;
    public int month;
    public int year;
    public InputField ddInputField;
    public InputField mmInputField;
    public InputField yyyyInputField;

    public Button ddPlusButton;
    public Button ddMinusButton;

    public Button mmPlusButton;
    public Button mmMinusButton;

    public Button yyyyPlusButton;
    public Button yyyyMinusButton;

    public Button submitButton;
    public Button cancelButton;
    // Use this for initialization
    void Start () {
        // Listeners are added once, in Start.
        functionCalls();
	}

    void functionCalls () {
        ddPlusButton.onClick.AddListener(() => {
            DDPlusButton();
        });

        ddMinusButton.onClick.AddListener(() => {
            DDMinusButton();
        });

        mmPlusButton.onClick.AddListener(() => {
            MMPlusButton();
        });

        mmMinusButton.onClick.AddListener(() => {
            MMMinusButton();
        });

        yyyyPlusButton.onClick.AddListener(() => {
            YYYYPlusButton();
        });

        yyyyMinusButton.onClick.AddListener(() => {
            YYYYMinusButton();
        });

        submitButton.onClick.AddListener(() => {
            SubmitButton();
        });

        cancelButton.onClick.AddListener(() => {
            CancelButton();
        });
    }

    /// <summary>
    /// An empty field keeps the integer's previous value. Text that is not a number makes int.Parse
    /// throw.
    /// </summary>
    void UpdateUI () {
        if (ddInputField.text != string.Empty)
        {
            day = int.Parse(ddInputField.text);
        }
        if (mmInputField.text != string.Empty)
        {
            month = int.Parse(mmInputField.text);
        }
        if (yyyyInputField.text != string.Empty)
        {
            year = int.Parse(yyyyInputField.text);
        }

        // For example, day 5, month 3 and year 2020 give "5%3%2020".
        date = day + "%" + month + "%" + year;
        print(date);
    }
	
    public void DDPlusButton () {
        UpdateUI();
        // Plus has no upper bound. Typing 9 and then pressing plus shows 10.
        ddInputField.text = (++day).ToString();
    }

    public void DDMinusButton () {
        UpdateUI();
        // Minus stops at zero: from 1 it shows 0, and from 0 nothing changes.
        if(day > 0)
        ddInputField.text = (--day).ToString();
    }

    public void MMPlusButton () {
        UpdateUI();
        mmInputField.text = (++month).ToString();
    }

    public void MMMinusButton () {
        UpdateUI();
        if(month > 0)
        mmInputField.text = (--month).ToString();
    }

    public void YYYYPlusButton () {
        UpdateUI();
        yyyyInputField.text = (++year).ToString();
    }

    public void YYYYMinusButton () {
        UpdateUI();
        if(year > 0)
        yyyyInputField.text = (--year).ToString();
    }
    
    public void SubmitButton () {
        UpdateUI();
    }

    public void CancelButton () {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Only the text is cleared; the integers keep their last values. After reopening, plus on an
    /// empty field continues from the old value.
    /// </summary>
    private void OnDisable () {
        ddInputField.text = string.Empty;
        mmInputField.text = string.Empty;
        yyyyInputField.text = string.Empty;
    }
}
