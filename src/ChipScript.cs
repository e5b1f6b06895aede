/*
 * Builds a horizontal row of chip buttons for a chosen play scheme and lets the player scroll it
 * with two arrow buttons. PlaySchemeUpdate clears the row, clones a scheme-specific slice of the
 * chips prefabs into chipContainer 70 units apart, enlarges the first clone and records it in
 * RouletteMainScript as the selected chip. The slide methods move coinSlider in 15-unit steps,
 * tracking progress in slideValue. After each step ChipSlideActiveAndDeactive hides every chip
 * that falls outside the space between the arrows. Sliding works only when m_coinsCount exceeds
 * m_maxCoin.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class ChipScript : MonoBehaviour {

    public UnityEngine.UI.Button[] chips;
    /// <summary>
    /// Slide progress from 0 to 1: each left step adds 0.1 and each right step takes 0.1 away,
    /// which limits travel to about ten steps.
    /// </summary>
    private float slideValue;
    public Transform coinSlider;
    public Button m_rightArrow;
    public Button m_leftArrow;
    public Transform chipContainer;
    /// <summary>
    /// Starts at -1 and is raised once per built chip, so it ends one below the number of chips
    /// built; it is reset to -1 whenever the chip row is rebuilt.
    /// </summary>
    private int m_coinsCount = -1;
    /// <summary>
    /// Because the count ends one below the number of chips built, scheme 1 with 8 chips gives 7
    /// and can slide, while scheme 2 with 5 chips gives 4 and cannot.
    /// </summary>
    private int m_maxCoin = 6;
    /// <summary>
    /// Local position for the next chip clone; it starts at x = -330 and moves 70 to the right per
    /// chip.
    /// </summary>
    private Vector2 chipPosition;

    public void SlideToRight()
    {
        // A right step undoes a left step, so it runs only while slideValue is above 0.
        if (m_coinsCount > m_maxCoin)
        {
            if (slideValue > 0f)
            {
                coinSlider.Translate(new Vector2(15f, 0f));
                slideValue -= 0.1f;
                ChipSlideActiveAndDeactive();
            }
        }
    }
    public void ChipSlideActiveAndDeactive()
    {
        Button[] m_allChild = chipContainer.GetComponentsInChildren<Button>();
        foreach(Button m_currentChild in m_allChild)
        {
            // A chip is shown only when its world x lies strictly between the two arrows; chips at
            // or beyond either arrow fall through to the hiding code below.
            if(m_currentChild.gameObject.transform.position.x < m_rightArrow.transform.position.x)
            {
                if(m_currentChild.gameObject.transform.position.x > m_leftArrow.transform.position.x)
                {
                    m_currentChild.GetComponent<Image>().enabled = true;
                    // Each chip needs a child named Label; otherwise Find returns null and this
                    // line throws.
                    m_currentChild.transform.Find("Label").gameObject.SetActive(true);
                    continue;
                }
            }
            m_currentChild.GetComponent<Image>().enabled = false;
            m_currentChild.transform.Find("Label").gameObject.SetActive(false);
        }
    }
    public void SlideToLeft()
    {
        if(m_coinsCount > m_maxCoin)
        {
            if (slideValue < 1f)
            {
                coinSlider.Translate(new Vector2(-15f, 0f));
                slideValue += 0.1f;
                ChipSlideActiveAndDeactive();
            }
        }
    }

    /// <summary>
    /// The scheme number picks which prefab indices are cloned: 1 uses 0–7, 2 uses 3–7, 3 uses 5–9,
    /// 4 uses 6–9 and 5 uses 7–9. Any other value leaves the row empty after the reset, and schemes
    /// 3 to 5 need chips to hold at least 10 entries.
    /// </summary>
    public void PlaySchemeUpdate(int playScheme)
    {
        // Clears the old chips and resets the position and count, so repeated calls do not stack
        // rows.
        ResetChipPosition();
        switch (playScheme)
        {
            case 1:
                for (int i = 0; i < 8; i++)
                {
                    m_coinsCount++;
                   Button go = Instantiate(chips[i]) as Button;
                    go.transform.SetParent(chipContainer);
                    go.transform.localPosition = chipPosition;
                    if (i == 0)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        // The first clone of the slice becomes the selected chip; its value is
                        // parsed from the clone name once the trailing clone suffix is trimmed.
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                    }
                    else
                    {
                        go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    }
                    // With 8 chips the x positions run -330, -260, … up to 160.
                    chipPosition = new Vector2(chipPosition.x + 70f, 0f);

                }
                break;

            case 2:
                for (int i = 3; i < 8; i++)
                {
                    m_coinsCount++;
                    Button go = Instantiate(chips[i]) as Button;
                    go.transform.SetParent(chipContainer); 
                    go.transform.localPosition = chipPosition;
                    if (i == 3)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                    }
                    else
                    {
                        go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    }
                    chipPosition = new Vector2(chipPosition.x + 70f, 0f);
                }
                break;

            case 3:
                for(int i = 5; i < 10; i++)
                {
                    m_coinsCount++;
                   Button go = Instantiate(chips[i]) as Button;
                    go.transform.SetParent(chipContainer);
                    go.transform.localPosition = chipPosition;
                    if (i == 5)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                    }
                    else
                    {
                        go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    }
                    chipPosition = new Vector2(chipPosition.x + 70f, 0f);
                }
                break;

            case 4:
                for(int i = 6; i < 10; i++)
                {
                    m_coinsCount++;
                    Button go = Instantiate(chips[i]) as Button;
                    go.transform.SetParent(chipContainer);
                    go.transform.localPosition = chipPosition;
                    if (i == 6)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                    }
                    else
                    {
                        go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    }
                    chipPosition = new Vector2(chipPosition.x + 70f, 0f);
                }
                break;

            case 5:
                for(int i = 7; i < 10; i++)
                {
                    m_coinsCount++;
                    Button go = Instantiate(chips[i]) as Button;
                    go.transform.SetParent(chipContainer);
                    go.transform.localPosition = chipPosition;
                    if (i == 7)
                    {
                            go.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                        RouletteMainScript.ChipSelected = int.Parse(go.name.TrimEnd(new char[] { '(', 'C', 'l', 'o', 'n', 'e', ')' }));
                        RouletteMainScript.Coin = go.gameObject;
                    }
                    else
                    {
                        go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    }
                    chipPosition = new Vector2(chipPosition.x + 70f, 0f);
                }
                break;


        } 
    }

    private void ResetChipPosition()
    {
        chipPosition = new Vector2(-330f, 0f);
        m_coinsCount = -1;
        // Destroy takes effect at the end of the frame, so childCount does not shrink inside this
        // loop and every old chip is reached; the old chips stay children while the new ones are
        // added in the same call.
        for (int i = 0; i < chipContainer.GetComponent<Transform>().childCount; i++)
            Destroy(chipContainer.GetComponent<Transform>().GetChild(i).gameObject);
    }
}
