/*
 * Each frame, ranks the horses by the distanceCovered of their PathFollowingPosition components
 * and rearranges a jersey leaderboard to match. SetPositons sorts arrHorsePosition, copies the
 * sorted names into horseNamesPos, and looks each name up in horses. The matching index j picks
 * the jersey image to move to slot i of positions and the Animator speed to set. So horses,
 * jerseyImages and the speed cases share one index order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PositionManagerScript : MonoBehaviour
{
    public Image[] jerseyImages;
    public RectTransform[] positions;
    public GameObject[] horses;
    public string[] horseNamesPos;
    public GameObject[] arrHorsePosition;

    void Start()
    {
        // Names start in horses order until the first Update ranks them.
        horseNamesPos = new string[10];
        for (int i = 0; i < jerseyImages.Length; i++)
        {
            horseNamesPos[i] = horses[i].name;
        }
    }

    void SetPositons()
    {
        // bubbleSort reorders arrHorsePosition itself and returns that same array, so tempObst is
        // not a copy.
        GameObject[] tempObst = bubbleSort(arrHorsePosition);
        for (int i = 0; i < tempObst.Length; i++)
        {
            horseNamesPos[i] = tempObst[i].gameObject.name;
        }

        for (int i = 0; i < horseNamesPos.Length; i++)
        {
            for (int j = 0; j < horses.Length; j++)
            {
                if (horseNamesPos[i] == horses[j].name)
                {
                    // The top three slots are drawn at scale 2.15 and 65 units above their anchor;
                    // the others are drawn smaller and 40 units above.
                    if (i < 3)
                    {
                        jerseyImages[j].rectTransform.anchoredPosition = new Vector2(positions[i].anchoredPosition.x, positions[i].anchoredPosition.y + 65);
                        jerseyImages[j].rectTransform.localScale = new Vector2(2.15f, 2.15f);
                    }
                    else
                    {
                        jerseyImages[j].rectTransform.anchoredPosition = new Vector2(positions[i].anchoredPosition.x, positions[i].anchoredPosition.y + 40);
                        jerseyImages[j].rectTransform.localScale = new Vector2(1.175027f, 1.175027f);
                    }

                    // Speed follows the horse's index j, not its rank: horse 0 gets 1.2, falling
                    // by 0.02 per index to 1.02 for horse 9, and any index outside 0-9 keeps its
                    // speed.
                    switch (j)
                    {
                        case 0:
                            horses[j].GetComponent<Animator>().speed = 1.2f;
                            break;
                        case 1:
                            horses[j].GetComponent<Animator>().speed = 1.18f;
                            break;
                        case 2:
                            horses[j].GetComponent<Animator>().speed = 1.16f;
                            break;
                        case 3:
                            horses[j].GetComponent<Animator>().speed = 1.14f;
                            break;
                        case 4:
                            horses[j].GetComponent<Animator>().speed = 1.12f;
                            break;
                        case 5:
                            horses[j].GetComponent<Animator>().speed = 1.10f;
                            break;
                        case 6:
                            horses[j].GetComponent<Animator>().speed = 1.08f;
                            break;
                        case 7:
                            horses[j].GetComponent<Animator>().speed = 1.06f;
                            break;
                        case 8:
                            horses[j].GetComponent<Animator>().speed = 1.04f;
                            break;
                        case 9:
                            horses[j].GetComponent<Animator>().speed = 1.02f;
                            break;
                    }
                    // Stops scanning once a name matches, so duplicate names map to the first
                    // match.
                    break;
                }
            }
        }
    }

    void Update()
    {
        SetPositons();
    }

    // Method to order Horses List
    private GameObject[] bubbleSort(GameObject[] array)
    {
        // Sorts by descending distanceCovered. Each pair i<j swaps when i has covered less, and
        // haveToIterate keeps only the last pair's result. For distances {1, 3, 2}: i=0 swaps to
        // {3, 1, 2}, i=1 swaps to {3, 2, 1}, and that last swap forces one more pass with no
        // swaps, which ends the loop.
        bool haveToIterate = true;
        //if our list of obstacles have more than one list to swap then run this while loop        
        if (array.Length > 1)
        {
            while (haveToIterate)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    for (int j = i + 1; j < array.Length; j++)
                    {
                        // if item at index i is less than then item at index j then swap  
                        if (array[i].GetComponent<PathFollowingPosition>().distanceCovered <
                        array[j].GetComponent<PathFollowingPosition>().distanceCovered)
                        { //Holding array[i] before swapping                           
                            haveToIterate = true;
                            GameObject tempObstacle = array[i];
                            array[i] = array[j];
                            array[j] = tempObstacle;
                        }
                        else
                        {
                            haveToIterate = false;
                        }
                    }
                }
            }
        }
        return array;
    }
}
