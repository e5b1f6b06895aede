/*
 * Rebuilds the chip bar by destroying the existing chip toggles and placing clones of the enabled
 * templates from left to right in one toggle group. The clone at the stored selected index is
 * switched on, and its value is copied into ThreeDiceMainScript.ChipSelected.
 */
using Kimaya;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ThreeDiceChipScript : MonoBehaviour
{
    /// <summary>
    /// This is static, so it is shared by all instances, and it is reset before each layout.
    /// </summary>
    private static Vector2 chipPosition = new Vector2(0f, 0f);
    private static readonly int space = 80;
    public Transform chipContainer;
    public Toggle[] chips;
    public static ThreeDiceChipScript objTDChipScript;

    private void Start()
    {
        objTDChipScript = this;
    }

    public IEnumerator updatePanel(bool isFirstTimeStarted)
    {
        ResetChipPosition();
        for (int i = 0; i < 10; i++)
        {
            // On the first start only, a chip above the level limit is disabled and not drawn.
            // Template names must parse as integers.
            if (isFirstTimeStarted && int.Parse(chips[i].gameObject.name) > int.Parse(Globals.limit[Globals.currentGameLevel - 1].ld1[0]))
            {
                Globals.m_chipON_OFF[i] = false;
                
            }
            else
            {
                if (Globals.m_chipON_OFF[i])
                {
                    Toggle copy = Instantiate(chips[i]);
                    copy.transform.SetParent(chipContainer, false);
                    copy.group = chipContainer.GetComponent<ToggleGroup>();
                    copy.transform.localPosition = chipPosition;
                    // Each clone moves the next one 80 units to the right, so three chips sit at x
                    // positions 10, 90 and 170.
                    chipPosition = new Vector2(chipPosition.x + space, 0f);

                    if (Globals.m_selectedChipIndex == i)
                    {
                        copy.isOn = true;
                        ThreeDiceMainScript.ChipSelected = Globals.m_Chipvalue[Globals.m_selectedChipIndex];
                    }
                }
            }
        }

        yield return null;
    }

    private void ResetChipPosition()
    {
        chipPosition = new Vector2(10, 0f);

        // Destroy takes effect at the end of the frame, so childCount stays the same while this
        // loop runs.
        for (int i = 0; i < chipContainer.GetComponent<Transform>().childCount; i++)
        {
            Destroy(chipContainer.GetComponent<Transform>().GetChild(i).gameObject);
        }
    }
}
