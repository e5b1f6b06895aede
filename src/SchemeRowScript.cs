/*
 * Fills one table row: the matching-ball count, then each cell's value, with -1 shown as a blank
 * cell; cellsText needs at least cellsArray.Length entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class SchemeRowScript : MonoBehaviour
{
    public Text matchingBallText;
    public Text[] cellsText;

    public void UpdateRow(int matchingBallValue, int[] cellsArray)
    {
        matchingBallText.text = matchingBallValue.ToString();
        for (int i = 0; i < cellsArray.Length; i++)
        {
            if(cellsArray[i] != -1)
            {
                cellsText[i].text = cellsArray[i].ToString();
            }
            else
            {
                cellsText[i].text = string.Empty;
            }
        }
    }
}
