/*
 * Shows the star win panel. Enablestar turns on the panel's images (its own Image only on desktop)
 * and writes Globals.totalWin to two decimals into child 32's text, so 7 becomes 7.00. It then
 * arms both flags, and Update starts WaitforStar once, which turns stars 0 to 31 white for 0.1 s
 * each in turn. Disableestar blanks the text and hides the same images.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WinImageAnimScriptMatka : MonoBehaviour {

    public GameObject m_starimage;
    public Sprite m_whiteImage;
    public Sprite m_RedImage;
    bool m_StarBool;
    bool UpdateControl=true;

    private void OnEnable()
    {

    }

    public void Enablestar()
    {
        if (!Globals.isMobile) { m_starimage.transform.GetComponent<Image>().enabled = true; }
        for (int i = 0; i < 33; i++)
        {
            m_starimage.transform.GetChild(i).GetComponent<Image>().enabled = true;
        }
        string Amount = string.Format("{0:0.00}", Globals.totalWin);
        m_starimage.transform.GetChild(32).GetChild(0).GetComponent<Text>().text = Amount;
        m_StarBool = true;
        UpdateControl = true;
    }
    public void Disableestar()
    {
        m_starimage.transform.GetChild(32).GetChild(0).GetComponent<Text>().text = " ";
        for (int i = 0; i < 33; i++)
        {
            m_starimage.transform.GetChild(i).GetComponent<Image>().enabled = false;
        }
        if (!Globals.isMobile) { m_starimage.transform.GetComponent<Image>().enabled = false; }
        m_StarBool = false;
    }

    void Update () {
	if(m_StarBool && UpdateControl)
        {
            UpdateControl = false;
            StartCoroutine(WaitforStar());
        }
	}

    IEnumerator WaitforStar()
    {
        for (int i = 0; i < 32; i++)
        {
            m_starimage.transform.GetChild(i).GetComponent<Image>().sprite = m_whiteImage;
            yield return new WaitForSeconds(0.1f);
            m_starimage.transform.GetChild(i).GetComponent<Image>().sprite = m_RedImage;
            // Clearing m_StarBool, with UpdateControl already false, stops Update from starting
            // another run until Enablestar is called again.
            m_StarBool = false;
        }
    }
}
