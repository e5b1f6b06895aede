/*
 * Fills the on-screen list of past draw results from Globals.DrawResultList whenever another
 * script sets boolShowList. The first fill builds rows for up to the 25 newest results. Later
 * fills only add rows for results that arrived since the last fill. Each new row is inserted just
 * below the list's first child, so the newest result sits on top. Rows are styled by number, by
 * scene, and by whether the build is mobile European or not. They also alternate through the
 * static rowcolor counter, and the newest row gets a highlight sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Text;

public class TopRightCamera : MonoBehaviour
{
    GameObject objListParent;
    public GameObject objPrefabElement;

    /// <summary>
    /// Static, so every instance shares it. It is not reset between fills, so rows appended later
    /// continue the alternating pattern; only Start sets it back to 0.
    /// </summary>
    public static int rowcolor;

    public Sprite ImgRedBack;
    public Sprite ImgBlackBack;
    public Sprite ImgGreenBack;

    /// <summary>
    /// Both tables hold 18 entries, and RedNumbers.Length is used as the loop bound for the colour
    /// lookups below.
    /// </summary>
    int[] RedNumbers = new[] {1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36};
    int[] BlackNumbers = new[] {2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35};
    /// <summary>
    /// These hold the three table columns, 12 numbers each; every number from 1 to 36 appears in
    /// exactly one of them.
    /// </summary>
    int[] FirstRow = new[] {1, 4, 7, 10, 13, 16, 19, 22, 25, 28, 31, 34};
    int[] SecondRow = new[] {2, 5, 8, 11, 14, 17, 20, 23, 26, 29, 32, 35};
    int[] ThirdRow = new[] {3, 6, 9, 12, 15, 18, 21, 24, 27, 30, 33, 36};

    GameObject objScrollbar;

    // Older results left out when a fresh list was capped at 25 rows.
    int skippedResults;

    /// <summary>
    /// A one-shot request flag: Update clears it as soon as it acts, so each request causes one
    /// fill at most.
    /// </summary>
    public static bool boolShowList = false;

    public Sprite spBlueBack;
    public Sprite spCyanBack;
    public Sprite spBlueHighlight;
    public Sprite spCyanHighlight;
    // Use this for initialization
    void Start()
    {
        // Both objects are looked up by name once, so they must already exist in the scene when
        // Start runs.
        objListParent = GameObject.Find("ResultList");
        objScrollbar = GameObject.Find("Scrollbar");
        rowcolor = 0;
    }

    // Update is called once per frame
    void Update()
    {

        if (Globals.DrawResultList.Count > 0 && boolShowList)
        {
            int count;
            int i = 0;
            bool onLast = false;

            // The flag is cleared before the early return below, so a request that finds no new
            // results is still used up.
            boolShowList = false;

            // Child 0 is a fixed element, not a result row, so more than one child means rows
            // already exist and only new results are added.
            if (objListParent.transform.childCount > 1)
            {
                onLast = true;
                // For example, a first fill from 30 results skips 5 and builds 25 rows, giving 26
                // children. When result 31 arrives, count = 31 - 26 - 5 = 0, so the loop runs
                // once. If no new result arrived, count is -1.
                count = Globals.DrawResultList.Count - (objListParent.transform.childCount) - skippedResults;
                print("Globals.DrawResultList.Count=" + Globals.DrawResultList.Count);
                print("objListParent.transform.childCount=" + objListParent.transform.childCount);
                print("count" + count);

                if (count <= -1)
                    return;

                

                if (count > 0)
                {
                    Debug.Log("Add Result In List Count = " + count);
                   
                }
            }
            else
            {
                // For example, with 30 results, i starts at 5 and count is 29, so rows are built
                // for entries 5 to 29 (25 rows). With 10 results, i is 0 and all 10 are built.
                count = Globals.DrawResultList.Count - 1;
                
              

                if (Globals.DrawResultList.Count < 25)
                {
                    i = 0;
                }
                else
                {
                    i = Globals.DrawResultList.Count - 25;
                }
                skippedResults = i;
            }
            
           

            // Each row is inserted at sibling index 1. The last row built, which is the newest
            // result (i == count), ends up directly under child 0.
            for (; i <= count; i++)
            {
                // Before each appended row, the row currently on top loses its highlight and goes
                // back to its plain cyan or blue sprite. This keeps only one highlighted row.
                if (onLast && Globals.DrawResultList.Count > 1)
                {
                    GameObject lastObj = objListParent.transform.GetChild(1).gameObject;
                    if (lastObj.GetComponent<Image>().sprite == spCyanHighlight)
                    {
                        lastObj.GetComponent<Image>().sprite = spCyanBack;
                        
                    }
                    else if (lastObj.GetComponent<Image>().sprite == spBlueHighlight)
                    {
                        lastObj.GetComponent<Image>().sprite = spBlueBack;
                    }
                }

                GameObject obj = Instantiate(objPrefabElement);
                obj.transform.SetParent(objListParent.transform,false);

                obj.transform.SetSiblingIndex(1);
                // In append mode the index counts back from the end. With 31 results and count 1,
                // i = 0 reads entry 29 and i = 1 reads entry 30. In a fresh build, i is the index
                // itself. The slno bytes are read as ASCII, and spaces are removed so padded
                // values parse.
                String tempNumber = onLast ? Encoding.ASCII.GetString(Globals.DrawResultList[(Globals.DrawResultList.Count - 1) - count + i].slno) : Encoding.ASCII.GetString(Globals.DrawResultList[i].slno);
                tempNumber = tempNumber.Replace(" ", String.Empty);
                // Convert.ToInt32 throws FormatException unless the trimmed slno is a decimal
                // integer.
                int number = Convert.ToInt32(tempNumber);

                // In the ARoulette scene, 37 is shown as "00". Both 0 and 37 stay green because
                // neither is in the red or black tables, so the loop never breaks early for them.
                if ("ARoulette" == SceneManager.GetActiveScene().name)
                {
                    if (number == 37)
                    {
                        obj.transform.transform.GetChild(0).GetComponent<Text>().text = "00";
                    }
                    else
                    {
                        obj.transform.transform.GetChild(0).GetComponent<Text>().text = number.ToString();
                    }
                    for (int j = 0; j < RedNumbers.Length; j++)
                    {
                        if ((number == 0) || (number == 37))
                        {
                            obj.transform.transform.GetChild(0).GetComponent<Text>().color = Color.green;
                        }
                        if (RedNumbers[j] == number)
                        {
                            obj.transform.transform.GetChild(0).GetComponent<Text>().color = Color.red;
                            break;
                        }
                        else if (BlackNumbers[j] == number)
                        {
                            obj.transform.transform.GetChild(0).GetComponent<Text>().color = Color.white;
                            break;
                        }
                    }
                }

                // In other scenes the number goes on a nested text. The red or black background is
                // then chosen, and 0 skips the lookup entirely and gets green below.
                if ("ARoulette" != SceneManager.GetActiveScene().name)
                {

					obj.transform.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = number.ToString();

                    if (number != 0)
                    {
                        for (int j = 0; j < RedNumbers.Length; j++)
                        {

							// On mobile European builds the colour sprite goes on the row itself;
							// in every other case it goes on child 0, because the row's own image
							// carries the stripe sprite set further down.
							if(Globals.isMobile && !Globals.isAmericanRoullete)
							{
								if (RedNumbers[j] == number)
	                            {
									obj.transform.GetComponent<Image>().sprite = ImgRedBack;

	                                break;
	                            }
	                            else if (BlackNumbers[j] == number)
	                            {
									obj.transform.GetComponent<Image>().sprite = ImgBlackBack;
	                                break;
	                            }
							}
							else
							{
								if (RedNumbers[j] == number)
	                            {
									obj.transform.GetChild(0).GetComponent<Image>().sprite = ImgRedBack;

	                                break;
	                            }
	                            else if (BlackNumbers[j] == number)
	                            {
	                                obj.transform.GetChild(0).GetComponent<Image>().sprite = ImgBlackBack;
	                                break;
	                            }
							}
                        }

						// The extra cells are filled only outside mobile European builds. For 17
						// they read "2ND 12", "1 TO 18", "ODD" and "2ND Col".
						if (!Globals.isMobile || Globals.isAmericanRoullete)
						{
	                        if (number <= 12)
	                            obj.transform.transform.GetChild(3).GetComponent<Text>().text = "1ST 12";
	                        else if (number > 12 && number <= 24)
	                            obj.transform.transform.GetChild(3).GetComponent<Text>().text = "2ND 12";
	                        else if (number > 24)
	                            obj.transform.transform.GetChild(3).GetComponent<Text>().text = "3RD 12";

	                        if (number <= 18)
	                            obj.transform.transform.GetChild(2).GetComponent<Text>().text = "1 TO 18";
	                        else
	                            obj.transform.transform.GetChild(2).GetComponent<Text>().text = "19 TO 36";

	                        if (number % 2 == 0)
	                            obj.transform.transform.GetChild(1).GetComponent<Text>().text = "EVEN";
	                        else
	                            obj.transform.transform.GetChild(1).GetComponent<Text>().text = "ODD";

	                        // Each number from 1 to 36 is found within the first 12 steps, so the
	                        // break happens before the end of the 12-entry column tables.
	                        for (int j = 0; j < RedNumbers.Length; j++)
	                        {
	                            if (FirstRow[j] == number)
	                            {
	                                obj.transform.transform.GetChild(4).GetComponent<Text>().text = "1ST Col";
	                                break;
	                            }
	                            else if (SecondRow[j] == number)
	                            {
	                                obj.transform.transform.GetChild(4).GetComponent<Text>().text = "2ND Col";
	                                break;
	                            }
	                            else if (ThirdRow[j] == number)
	                            {
	                                obj.transform.transform.GetChild(4).GetComponent<Text>().text = "3RD Col";
	                                break;
	                            }
	                        }
	                    }
                    }
                    else
                    {
						if(Globals.isMobile && !Globals.isAmericanRoullete)
						{
							obj.transform.GetComponent<Image>().sprite = ImgGreenBack;
						}
						else
						{
							obj.transform.GetChild(0).GetComponent<Image>().sprite = ImgGreenBack;
						}

						// Zero belongs to no dozen, half, parity or column, so all four cells show
						// dashes.
						if (!Globals.isMobile || Globals.isAmericanRoullete)
						{
	                        obj.transform.transform.GetChild(1).GetComponent<Text>().text = "--";
	                        obj.transform.transform.GetChild(2).GetComponent<Text>().text = "--";
	                        obj.transform.transform.GetChild(3).GetComponent<Text>().text = "--";
	                        obj.transform.transform.GetChild(4).GetComponent<Text>().text = "--";
	                    }
                    }

					// Even counter values give cyan rows with yellow text, and odd values give
					// blue rows with white text. Only the row where i equals count, the newest in
					// this pass, gets the highlight variant.
					if (!Globals.isMobile || Globals.isAmericanRoullete)
					{
	                    if (rowcolor % 2 == 0)
	                    {
	                        if (i == count)
	                        {
	                            obj.transform.transform.GetChild(1).GetComponent<Text>().color = Color.yellow;
	                            obj.transform.transform.GetChild(2).GetComponent<Text>().color = Color.yellow;
	                            obj.transform.transform.GetChild(3).GetComponent<Text>().color = Color.yellow;
	                            obj.transform.transform.GetChild(4).GetComponent<Text>().color = Color.yellow;
	                            obj.GetComponent<Image>().sprite = spCyanHighlight;
	                        }
	                        else
	                        {
	                            obj.transform.transform.GetChild(1).GetComponent<Text>().color = Color.yellow;
	                            obj.transform.transform.GetChild(2).GetComponent<Text>().color = Color.yellow;
	                            obj.transform.transform.GetChild(3).GetComponent<Text>().color = Color.yellow;
	                            obj.transform.transform.GetChild(4).GetComponent<Text>().color = Color.yellow;
	                            obj.GetComponent<Image>().sprite = spCyanBack;
	                        }
	                    }
	                    else
	                    {
	                        if (i == count)
	                        {
	                            obj.transform.transform.GetChild(1).GetComponent<Text>().color = Color.white;
	                            obj.transform.transform.GetChild(2).GetComponent<Text>().color = Color.white;
	                            obj.transform.transform.GetChild(3).GetComponent<Text>().color = Color.white;
	                            obj.transform.transform.GetChild(4).GetComponent<Text>().color = Color.white;
	                            obj.GetComponent<Image>().sprite = spBlueHighlight;
	                        }
	                        else
	                        {
	                            obj.transform.transform.GetChild(1).GetComponent<Text>().color = Color.white;
	                            obj.transform.transform.GetChild(2).GetComponent<Text>().color = Color.white;
	                            obj.transform.transform.GetChild(3).GetComponent<Text>().color = Color.white;
	                            obj.transform.transform.GetChild(4).GetComponent<Text>().color = Color.white;
	                            obj.GetComponent<Image>().sprite = spBlueBack;
	                        }
	                    }
	                }
                }
				
                // The counter advances once per row built, in both fresh and append mode, which
                // keeps the stripes alternating across fills.
                rowcolor++;
            }
        }
    }
}
