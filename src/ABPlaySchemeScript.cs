/*
 * Rebuilds the chip toggle row: clears the container, then lays out ten chip copies left to right,
 * each switched on from Globals.m_chipON_OFF unless its value is above the current level's limit.
 */
using UnityEngine;
using UnityEngine.UI;
public class ABPlaySchemeScript : MonoBehaviour {
    public Toggle[] chips;
    public Transform chipContainer;
    private static Vector2 chipPosition;
    

    public void PlaySchemeUpdate()
    {
        ResetChips();
        Toggle chip ;
	    for(int i=0;i<10;i++)
	    {
            chip = Instantiate(chips[i]);
            chip.transform.SetParent(chipContainer, false);
            chip.transform.localPosition =chipPosition;
		    chip.isOn=Globals.m_chipON_OFF[i];

        // Each chip sits ABChipScript.space further right than the last, starting from x = -340
        // set by ResetChips.
        chipPosition=new Vector2(chipPosition.x+ABChipScript.space,0);
        if(int.Parse(chips[i].gameObject.name)>int.Parse(Globals.limit[Globals.currentGameLevel - 1].ld1[0]))
        {
            chip.isOn=false;
        }
        
	   }
    }
    private void ResetChips()
    {
        chipPosition = new Vector2(-340f, 0.0F);
        for(int i=0;i<chipContainer.GetComponent<Transform>().childCount;i++)
        {
            Destroy(chipContainer.GetComponent<Transform>().GetChild(i).gameObject);
        }
    }

        }
