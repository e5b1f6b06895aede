/*
 * Pages through Globals.listHistory in blocks of recordesOn1Page records, tracking a start index,
 * an end index that can equal the list count, and a page counter. Each navigation method destroys
 * the current row objects under HistoryParent when the lottery type contains 'E'. It then
 * recomputes the range, updates the "page/total" label and passes the range to
 * loadHistoryFunction. Start binds that loader to DoubleMainSCript's LoadHistory when the lottery
 * type starts with 'E'. OpenHistory computes the page count and opens on the last page through
 * endpg.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections;
using System.Text;



public class DoubleHistoryClick : MonoBehaviour {

    /// <summary>
    /// Signature of the row loader: the panel plus the start and end indices of the page to draw.
    /// </summary>
    public delegate void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex);
    public GameObject objHistory;
    /// <summary>
    /// 1-based number of the page being shown; homepg sets it to 1 and endpg sets it to totalpg.
    /// </summary>
    int pageno;
    int totalpg;
    public LoadHistory loadHistoryFunction;
    public static DoubleHistoryClick m_DoubleHistoryClick;
    public int startHistoryindex, endHistoryindex, recordesOn1Page;
    public Text page;
    public GameObject HistoryPlanel, HistoryParent;
    public GameObject PLayoutPAanel, RulePanel;
    public Toggle PlayoutToggle, RuleToggle, historyToggle;
    public void Start()
    {
        m_DoubleHistoryClick = this;
		// The lottery type bytes are decoded as ASCII; only a first character of 'E' binds the
		// loader here.
		string lottery = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        switch (lottery[0])
        {
		    	case 'E':
                loadHistoryFunction = DoubleMainSCript.objDoubleMainSCript.LoadHistory;
		    	break;
        }

    }
    public void CloseButtonClick()
    {
         startHistoryindex = 0;
         endHistoryindex = 0;
              string lottery = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
		    	if (lottery.Contains('E'.ToString()))
                {
                   DoubleMainSCript.objDoubleMainSCript.historyCanvas.GetComponent<Canvas>().enabled = false;
                    DoubleMainSCript.objDoubleMainSCript.HistoryClose();
                }
       
    }

    public void OpenHistory()
    {
        HistoryPlanel.SetActive(true);
        PLayoutPAanel.SetActive(false);
        RulePanel.SetActive(false);
        RuleToggle.isOn = PlayoutToggle.isOn = false;
        historyToggle.isOn = true;

        startHistoryindex = 0;
        endHistoryindex = 0;
        string drtype = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        string lottery = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        if (Globals.boolInteractable)
        {
            if (Globals.listHistory.Count > 0)
            {
                // Rounds the page count up, for example 23 records at 10 per page give 23 / 10 =
                // 2, plus one for the remainder of 3, so 3 pages. recordesOn1Page must be above
                // zero or this division throws.
                pageno = totalpg = Globals.listHistory.Count / recordesOn1Page;
                if (Globals.listHistory.Count % recordesOn1Page != 0)
                {
                    pageno++;
                    totalpg++;
                }
                if (lottery.Contains('E'.ToString()))
                {
                    if (Globals.isrolling == 0)
                    {
                        HistoryPlanel.SetActive(true);
                    }
                    else
                    {
                        HistoryPlanel.SetActive(true);

                    }
                }
                // Start and end were just reset to 0, so endpg's end-below-count check passes and
                // the last page is shown.
                endpg();
            }
            else
            {
                MessageBox.Show("No History ");
            }
        }
    }

    /// <summary>
    /// Destroys only children named "HistroyElement(Clone)", leaving other children of the parent
    /// in place, and only when the lottery type contains 'E'. Unity carries out Destroy at the end
    /// of the frame.
    /// </summary>
    public static void DestoyAllRows(Transform parent)
    {
        foreach (Transform child in parent)
        {

		    	string lottery = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
		    	if (lottery.Contains('E'.ToString()) && child.gameObject.name =="HistroyElement(Clone)")
                {
                    Destroy(child.gameObject);
                }
          
        }
    }
    public void prevpg()
    {

        // A start of 0 means the first page is already shown.
        if (startHistoryindex == 0)
        {
           
            MessageBox.Show("No Record");
        }
        else
        {
		    	string lottery = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
		    	if (lottery.Contains('E'.ToString()))
                {
                    DestoyAllRows(HistoryParent.transform);
                }
            // If less than a full page lies before start, the new page is [0, old start). With 10
            // per page, start 20 gives [10, 20) and start 3 gives [0, 3).
            if (startHistoryindex - recordesOn1Page<0)
            {
                endHistoryindex = startHistoryindex;
                startHistoryindex = 0;
            }
            else
            {
                startHistoryindex = startHistoryindex - recordesOn1Page;
                endHistoryindex = startHistoryindex + recordesOn1Page;
            }

            pageno--;
            page.text = pageno.ToString() + "/" + totalpg.ToString();
            loadHistoryFunction(HistoryPlanel, startHistoryindex, endHistoryindex);

        }
    }
    public void nextpg()
    {
        // An end equal to the count means the last page is already shown.
        if (endHistoryindex == Globals.listHistory.Count)
        {
            MessageBox.Show("No Record");
        }
        else
        {
		    	string lottery = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
		    	if (lottery.Contains('E'.ToString()))
                {
                    DestoyAllRows(HistoryParent.transform);
                }
            // With fewer records than one page, the whole list is the only page.
            if (Globals.listHistory.Count < recordesOn1Page)
            {
                startHistoryindex = 0;
                endHistoryindex = Globals.listHistory.Count;
            }
            else
            {
                // The next page starts where the current one ended, and its end is clamped to the
                // count. With 23 records at 10 per page, [10, 20) becomes [20, 23).
                startHistoryindex = endHistoryindex;
                endHistoryindex = startHistoryindex + recordesOn1Page;
                if (endHistoryindex > Globals.listHistory.Count)
                {
                    endHistoryindex = Globals.listHistory.Count;
                }
            }
            
            pageno++;
            page.text = pageno.ToString() + "/" + totalpg.ToString();
            loadHistoryFunction(HistoryPlanel, startHistoryindex, endHistoryindex);
        }
    }

	public void homepg(){
	    // Runs only when records exist and the first page is not already shown.
	    if(Globals.listHistory.Count > 0 && startHistoryindex != 0)
	    {
		    	string lottery = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
		    	if (lottery.Contains('E'.ToString()))
                {
                    DestoyAllRows(HistoryParent.transform);
                }
            startHistoryindex = 0;
            if (Globals.listHistory.Count <= recordesOn1Page)
            {
                endHistoryindex = Globals.listHistory.Count;
            }
            else
            {
                endHistoryindex = startHistoryindex + recordesOn1Page;
            }

            pageno = 1;
            page.text = pageno.ToString() + "/" + totalpg.ToString();
            loadHistoryFunction(HistoryPlanel, startHistoryindex, endHistoryindex);
	    }else{
		    	MessageBox.Show ("No Record");
	    }
	}

    public void endpg()
    {
        string lottery = string.Empty;
        if (Globals.listHistory.Count > 0  && endHistoryindex < Globals.listHistory.Count)
        {
            lottery = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
            if (lottery.Contains('E'.ToString()))
            {
                DestoyAllRows(HistoryParent.transform);
            }
            // When the count is not a multiple of the page size, the last page holds only the
            // remainder. With 10 per page, 23 records give [20, 23) and 30 records give [20, 30).
            if (Globals.listHistory.Count <= recordesOn1Page)
            {
                startHistoryindex = 0;
                endHistoryindex = Globals.listHistory.Count;
            }
            else if (Globals.listHistory.Count % recordesOn1Page != 0)
            {
                startHistoryindex = Globals.listHistory.Count - (Globals.listHistory.Count % recordesOn1Page);
                endHistoryindex = startHistoryindex + (Globals.listHistory.Count % recordesOn1Page);
            }
            else
            {
                startHistoryindex = Globals.listHistory.Count - recordesOn1Page;
                endHistoryindex = startHistoryindex+recordesOn1Page;
            }

            pageno = totalpg;
            page.text = pageno.ToString() + "/" + totalpg.ToString();
            loadHistoryFunction(HistoryPlanel, startHistoryindex, endHistoryindex);
        }
        else
        {
            MessageBox.Show("No Record");

        }
    }

    /// <summary>
    /// Its parameters shadow the fields of the same names, so the range passed in is loaded after
    /// the frame ends, not the stored one.
    /// </summary>
    IEnumerator LoadHistoryRoutine(GameObject objHistory, int startHistoryindex, int endHistoryindex)
    {
        yield return new WaitForEndOfFrame();
        loadHistoryFunction(HistoryPlanel, startHistoryindex, endHistoryindex);

    }

}
