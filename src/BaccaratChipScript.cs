/*
 * Rebuilds the row of chip toggles. ChipUpdate clears the container, clones each enabled chip
 * prefab into it from left to right, and switches on the one matching the stored selection, which
 * also sets BaccaratMainScript.chipSelected. OnEnable sets the static obj for use from other
 * scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BaccaratChipScript : MonoBehaviour
{
    private static Vector2 chipPosition = new Vector2(0f, 0f);
    public Transform chipContainer;
    public Toggle[] chips;
    private int m_numCoins;
    public static BaccaratChipScript obj; 
    private const int space = 75;

    void OnEnable()
    {
        obj = this;
    }

    public IEnumerator ChipUpdate(bool isFirstTimeStarted)
    {
        ResetChipPosition();
        for (int i = 0; i < 10; i++)
        {

            // On the first start, any chip whose name, read as a number, exceeds the current
            // level's first limit is switched off in Globals.m_chipON_OFF.
            if(isFirstTimeStarted && int.Parse(chips[i].gameObject.name) > int.Parse(Globals.limit[Globals.currentGameLevel - 1].ld1[0]))
            {
                Globals.m_chipON_OFF[i] = false;
            }

            if (Globals.m_chipON_OFF[i] == true)
            {
                Toggle instance = Instantiate(chips[i]) as Toggle;
                instance.transform.SetParent(chipContainer, false);
                instance.group = chipContainer.GetComponent<ToggleGroup>();
                instance.transform.localPosition = chipPosition;
                // Chips sit 75 units apart starting at x -360: -360, -285, -210 and so on.
                chipPosition = new Vector2(chipPosition.x + space, 0f);
                if (Globals.m_selectedChipIndex == i)
                {
                    instance.isOn = true;
                    BaccaratMainScript.chipSelected = Globals.m_Chipvalue[Globals.m_selectedChipIndex];
                }
            }

        }
        yield return null;
    }
    void ResetChipPosition()
    {
        chipPosition = new Vector2(-360f, 0f);
        for (int i = 0; i < chipContainer.GetComponent<Transform>().childCount; i++)
        {
            Destroy(chipContainer.GetComponent<Transform>().GetChild(i).gameObject);
        }
    }

}
