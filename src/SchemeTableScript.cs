/*
 * A window whose Start copies the row prefab and its "Content" child into static fields, so the
 * static AddRow can create rows there from anywhere. Escape or the close button hides the window
 * rather than destroying it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SchemeTableScript : MonoBehaviour
{
    public Button closeButton;
    public GameObject tableRow;
    static Transform content;
    static GameObject tableCell;

    void Start()
    {
        tableCell = tableRow;
        content = transform.Find("Content");
        closeButton.onClick.AddListener(() => {
            CloseWindow();
        });
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey("escape"))
        {
            gameObject.SetActive(false);
        }
    }
    public static bool AddRow(int matchingBallValue, int[] cellsArray)
    {
        // If Start has not run, Instantiate gets a null prefab and throws ArgumentException, which
        // is logged and reported as false.
        try
        {
            GameObject TableRow = Instantiate(tableCell);
            TableRow.transform.SetParent(content);
            // Scales the row by screen width against 1600 pixels: at 800 pixels wide and a y scale
            // of 1, both axes become 0.5.
            TableRow.GetComponent<RectTransform>().localScale = new Vector2(Screen.width / 1600f * TableRow.GetComponent<RectTransform>().localScale.y, Screen.width / 1600f * TableRow.GetComponent<RectTransform>().localScale.y);
            TableRow.GetComponent<SchemeRowScript>().UpdateRow(matchingBallValue, cellsArray);

        }
        catch(ArgumentException ex)
        {
            print(ex.Message + " SchemeWindow Needs to be instantiate first");
            return false;
        }
        return true;
    }
    public void CloseWindow()
    {
        gameObject.SetActive(false);
    }

}
