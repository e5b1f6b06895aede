/*
 * Builds the vertical column of chip toggles used on the mobile layout for a chosen play scheme.
 * Each call clears chipContainer and then clones the same scheme-dependent slice of the chips
 * prefabs that ChipScript uses. The clones are stacked 98 units apart going down and joined to the
 * container's ToggleGroup. The first clone is enlarged, switched on and recorded in
 * RouletteMainScript as the selected chip, while the rest keep their prefab scale.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MobileChipScript : MonoBehaviour
{
    public static MobileChipScript m_mobilechipscript;
    /// <summary>
    /// Static, so every instance of this script shares the next-chip position; ResetChipPosition
    /// moves it back to the top before each build.
    /// </summary>
    static Vector3 chipPosition = new Vector3(-2f, 364f,0f);
    /// <summary>
    /// Vertical gap between chips; 8 chips span y = 364 down to 364 − 7 × 98 = −322.
    /// </summary>
    static readonly int space = 98;
    public Transform chipContainer;
    public UnityEngine.UI.Toggle[] chips;
    
    public void PlaySchemeUpdate(int playScheme)
    {
        ResetChipPosition();
        switch (playScheme)
        {
            case 1:
                for (int i = 0; i < 8; i++)
                {
                    Toggle go = Instantiate(chips[i]) as Toggle;
                    // Passing false keeps the prefab's local position, rotation and scale
                    // unchanged instead of adjusting them to preserve the world transform.
                    go.transform.SetParent(chipContainer, false);
                    // Sharing the container's ToggleGroup lets the group switch the other toggles
                    // off when one turns on; if the container has no ToggleGroup, this assigns
                    // null.
                    go.group = chipContainer.GetComponent<UnityEngine.UI.ToggleGroup>();
                    go.transform.localPosition = chipPosition;
                    if (i == 0)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        // The chip value is parsed from the clone name after the trailing clone
                        // suffix characters are trimmed; int.Parse throws if the prefab name is
                        // not numeric.
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                        // Switching the first toggle on makes it the group's active chip, which
                        // matches the selection recorded in RouletteMainScript.
                        go.GetComponent<Toggle>().isOn = true;

                    }
                    chipPosition = new Vector3(-2, chipPosition.y - space, 0f);

                }
                break;

            case 2:
                // Scheme 2 starts at prefab 3 and builds 5 toggles; schemes 3, 4 and 5 start at 5,
                // 6 and 7 and stop before index 10.
                for (int i = 3; i < 8; i++)
                {
                    Toggle go = Instantiate(chips[i]) as Toggle;
                    go.transform.SetParent(chipContainer, false);
                    go.group = chipContainer.GetComponent<UnityEngine.UI.ToggleGroup>();
                    go.transform.localPosition = chipPosition;
                    if (i == 3)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                        go.GetComponent<Toggle>().isOn = true;
                    }
                    chipPosition = new Vector3(-2, chipPosition.y - space, 0f);
                }
                break;

            case 3:
                for (int i = 5; i < 10; i++)
                {
                    Toggle go = Instantiate(chips[i]) as Toggle;
                    go.transform.SetParent(chipContainer, false);
                    go.group = chipContainer.GetComponent<UnityEngine.UI.ToggleGroup>();
                    go.transform.localPosition = chipPosition;
                    if (i == 5)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                        go.GetComponent<Toggle>().isOn = true;
                    }
                    chipPosition = new Vector3(-2, chipPosition.y - space, 0f);
                }
                break;

            case 4:
                for (int i = 6; i < 10; i++)
                {
                    Toggle go = Instantiate(chips[i]) as Toggle;
                    go.transform.SetParent(chipContainer, false);
                    go.group = chipContainer.GetComponent<UnityEngine.UI.ToggleGroup>();
                    go.transform.localPosition = chipPosition;
                    if (i == 6)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                        go.GetComponent<Toggle>().isOn = true;
                    }
                    chipPosition = new Vector3(-2, chipPosition.y - space, 0f);
                }
                break;

            case 5:
                for (int i = 7; i < 10; i++)
                {
                    Toggle go = Instantiate(chips[i]) as Toggle;
                    go.transform.SetParent(chipContainer, false);
                    go.group = chipContainer.GetComponent<UnityEngine.UI.ToggleGroup>();
                    go.transform.localPosition = chipPosition;
                    if (i == 7)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                        go.GetComponent<Toggle>().isOn = true;
                    }
                    chipPosition = new Vector3(-2, chipPosition.y - space, 0f);
                }
                break;


        }
    }

    private void ResetChipPosition()
    {
        chipPosition = new Vector3(-2f, 364, 0f);
        // Destroy takes effect at the end of the frame, so childCount does not shrink inside this
        // loop and each old toggle is destroyed once.
        for (int i = 0; i < chipContainer.GetComponent<Transform>().childCount; i++)
            Destroy(chipContainer.GetComponent<Transform>().GetChild(i).gameObject);
    }
}
