/*
 * Rebuilds the row of chip toggles. ResetChips queues the old children for destruction and resets
 * the placement position. Ten prefabs are then spawned left to right, each with its stored
 * on-state. Any chip whose value is above the current level's limit is switched off.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatkaPlaySchemeScript : MonoBehaviour
{
    /// <summary>
    /// Static, so all instances share one placement cursor. ResetChips rewinds it before each
    /// rebuild.
    /// </summary>
    private static Vector2 chipPosition;
    public Toggle[] chips;
    public Transform chipContainer;

    public void PlaySchemeUpdate()
    {
        ResetChips();

        // This assumes chips holds at least ten prefabs in the same order as matka_chipON_OFF.
        for (int i = 0; i < 10; i++)
        {
            var toggle = Instantiate<Toggle>(chips[i]);
            toggle.transform.SetParent(chipContainer, false);
            toggle.transform.localPosition = chipPosition;
            toggle.isOn = Globals.matka_chipON_OFF[i];
            // The x positions run -360, -280, and so on up to 360 for the tenth chip.
            chipPosition = new Vector2(chipPosition.x + 80, 0);

            // The limit table is indexed by level minus one, and its ld1[0] entry is parsed as the
            // largest allowed chip.
            if (int.Parse(chips[i].gameObject.name) > int.Parse(Globals.limit[Globals.currentGameLevel - 1].ld1[0]))
            {
                toggle.isOn = false;
            }
        }
    }

    private void ResetChips()
    {
        chipPosition = new Vector2(-360, 0);

        for (int i = 0; i < chipContainer.GetComponent<Transform>().childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so the children keep counting during
            // this loop.
            Destroy(chipContainer.GetComponent<Transform>().GetChild(i).gameObject);
        }
    }
}
