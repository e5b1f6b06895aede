/*
 * Shows the three winning jerseys: Top3Positions1 copies the sprites of jerseyImages at the given
 * indexes to both the replay and main top-three images, in first-to-third order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultManager : MonoBehaviour {

    public string[] winningPositions;
    private SpeedManager SMObj;
    public Image[] topJersies;
    public Image[] jerseyImages;
    public Image replaytopJersy1;
    public Image replaytopJersy2;
    public Image replaytopJersy3;
    public Image topJersy1;
    public Image topJersy2;
    public Image topJersy3;

    // Use this for initialization
    void Start () {
        // Replaces any inspector-assigned arrays with new three-slot ones.
        winningPositions = new string[3];
        topJersies = new Image[3];
    }
	
	public void Top3Positions()
    {        
    }

    public void Top3Positions1(int one, int two, int three)
    {
        replaytopJersy1.sprite = jerseyImages[one].sprite;
        replaytopJersy2.sprite = jerseyImages[two].sprite;
        replaytopJersy3.sprite = jerseyImages[three].sprite;

        topJersy1.sprite = jerseyImages[one].sprite;
        topJersy2.sprite = jerseyImages[two].sprite;
        topJersy3.sprite = jerseyImages[three].sprite;
    }
}
