/*
 * Rebuilds the row of chip toggles by first destroying the existing ones. It then clones ten
 * prefabs left to right, starting at x = -360 and stepping 80 each time. Each clone gets its saved
 * on or off state, and chips above the level's first maximum limit are forced off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TDPlaySchemeScript : MonoBehaviour
{
    public Toggle[] chips;
	public Transform chipContainer;
	private static Vector2 chipPosition;
    
    public void PlaySchemeUpdate()
    {
        
        ResetChips();
        Toggle clone;
		for(int i = 0; i < 10; i++)
		{
			clone = Instantiate( chips[i] );
			clone.transform.SetParent( chipContainer, false );
			clone.transform.localPosition = chipPosition;
			clone.isOn = Globals.m_chipON_OFF[i];

			chipPosition = new Vector2( chipPosition.x + 80, 0 );
            // The prefab names must parse as integers. Example: a level maximum of "500" turns off
            // the 1000 chip and every larger one.
            if (int.Parse(chips[i].gameObject.name) > int.Parse(Globals.limit[Globals.currentGameLevel - 1].ld1[0]))
            {
                clone.isOn = false;
            }
		}
        
    }
	
	
    private void ResetChips()
    {
        chipPosition = new Vector2(-360, 0);
        for (int i = 0; i < chipContainer.GetComponent<Transform>().childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount and the child indexes
            // stay stable during this loop.
            Destroy(chipContainer.GetComponent<Transform>().GetChild(i).gameObject);
        }
    }
}
