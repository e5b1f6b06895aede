/*
 * A left click adds a bet and a right click removes one on every object named in this object's
 * name, split on '~'; this only happens when the tag is "Tiers". Hovering over a child of
 * "**FiveCombintonSeries**" lights the cells its name lists, and leaving clears them.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KERTierClick : MonoBehaviour,IPointerClickHandler,IPointerEnterHandler,IPointerExitHandler
{
    public GameObject HightLightPanel;
    public GameObject TierHightLightPanel;

    void Start () {
		
	}

    public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            TierClick_Add(gameObject);
        }
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            TierClick_MinusBet(gameObject);
        }
    }

    public void TierClick_Add(GameObject obj)
    {
        if (obj.tag.Equals("Tiers"))
        {
            // A name "a~b~c" reaches three objects. Each must exist and have a KERBetClick, or the
            // call throws.
            string[] Name = obj.name.Split('~');

            foreach(string item in Name)
            {
                GameObject.Find(item).transform.GetComponent<KERBetClick>().AddBet();
            }
        }
    }

    public void TierClick_MinusBet(GameObject obj)
    {

        if (obj.tag.Equals("Tiers"))
        {
            string[] Name = obj.name.Split('~');

            foreach (string item in Name)
            {
                GameObject.Find(item).transform.GetComponent<KERBetClick>().MinusBet();
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        string[] Name = gameObject.name.Split('~');

        if (gameObject.transform.parent.name.Equals("**FiveCombintonSeries**"))
        {
            for (int i = 0; i < Name.Length; i++)
            {
                // The second comma field of each name part is a child index: "x,17" lights child
                // 17 in both panels, and only if HightLightPanel's child is still off.
                string[] number = Name[i].Split(',');

                if (HightLightPanel.transform.GetChild(int.Parse(number[1])).GetComponent<Image>().enabled == false)
                {
                    TierHightLightPanel.transform.GetChild(int.Parse(number[1])).GetComponent<Image>().enabled = true;
                    HightLightPanel.transform.GetChild(int.Parse(number[1])).GetComponent<Image>().enabled = true;
                }
            }
        }

    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Clears children 0 to 36 of both panels, so each panel needs at least 37 children.
        for (int i = 0; i < 37; i++)
        {
            HightLightPanel.transform.GetChild(i).GetComponent<Image>().enabled = false;
            TierHightLightPanel.transform.GetChild(i).GetComponent<Image>().enabled = false;
        }
    }

}
