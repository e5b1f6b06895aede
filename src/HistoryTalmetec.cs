/*
 * Pages Globals.listHistory into the history window, one slice of recordesOn1Page rows at a time.
 * Start picks the game's row loader from the first character of the current game's lt_type and
 * binds it to one of the two delegate fields. OpenHistory, homepg, endpg, prevpg and nextpg then
 * clear the old rows with DestoyAllRows and pass the loader a start index and an end index that is
 * at most the list count. startHistoryindex, endHistoryindex and pageno carry the current page
 * between button presses, so each paging button works from the indices left by the previous call.
 */
using UnityEngine;
using System.Text;
using System;
using Kimaya;
using UnityEngine.UI;

public class HistoryTalmetec : MonoBehaviour
{

    [HideInInspector]
    public GameObject objHistory;
    private int pageno;
    /// <summary>
    /// Ceiling division: with 23 records and 10 per page, (23 + 9) / 10 gives 3 pages; an empty
    /// list gives 0.
    /// </summary>
    private int totalpg { get { return (Globals.listHistory.Count + recordesOn1Page - 1) / recordesOn1Page; } }
    /// <summary>
    /// Both delegate types take the window object plus a start and end index into
    /// Globals.listHistory; in Start only 'N' games bind the KJ variant.
    /// </summary>
    [HideInInspector]
    public delegate void LoadHistory(GameObject tempHistory, int startHistoryindex, int endHistoryindex);
    public LoadHistory loadHistoryFunction;

    public delegate void LoadHistoryKJ(GameObject tempHistory, int startHistoryindex, int endHistoryindex);
    public LoadHistoryKJ loadHistoryKJFunction;
    /// <summary>
    /// Set to the latest instance whenever Start runs.
    /// </summary>
    public static HistoryTalmetec kj_history;
    [HideInInspector]
    public int startHistoryindex;
    [HideInInspector]
    public int endHistoryindex;
    /// <summary>
    /// Page size used by every paging method and by totalpg.
    /// </summary>
    public int recordesOn1Page;

    /// <summary>
    /// Shows the page as "pageno/totalpg" after each paging step.
    /// </summary>
    public Text page;
    /// <summary>
    /// Hidden while the history is open on mobile and shown again by CloseButtonClick.
    /// </summary>
    public GameObject m_auto;
    #region Script initialization

    public void Start()
    {
        kj_history = this;
        string m_ltInfo = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        // Only the first character of lt_type is tested; any other character leaves both delegates
        // null. Each case reads a static script instance, and creating the delegate throws if that
        // instance is null, so those scripts must be set up before this Start.
        switch (m_ltInfo[0])
        {
            case 'N':
                {
                   // 'N' is the only case that binds loadHistoryKJFunction, to ABMainScript.
                   loadHistoryKJFunction = new LoadHistoryKJ(ABMainScript.mainScriptObj.LoadHistoryKJ);
                    break;
                }

            case 'T':
                {
                    loadHistoryFunction = new LoadHistory(BaccaratMainScript.mainScript.LoadHistory);
                    break;
                }
            case 'K': {
                    loadHistoryFunction = new LoadHistory(KenoMainScript.mainScript.LoadHistory);
                    break;
                }
            case 'I': {
                    loadHistoryFunction = new LoadHistory(ThreeDiceMainScript.mainScript.LoadHistory);
                    break;
            }
            case 'M': {
                    loadHistoryFunction = new LoadHistory(MatkaMainScript.mainScript.LoadHistory);
                    break;
            }
            case 'R': {
                    loadHistoryFunction = new LoadHistory(TopLeftCamera.topLeftCameraObject.LoadHistory);
                 
                break;
            }
             case 'C':
                {
                    loadHistoryFunction = new LoadHistory(TripleMainScript.mainScript.LoadHistory);
                    break;
            }
            case 'D':
                {
                    loadHistoryFunction = new LoadHistory(DerbyMainScript.mainScript.LoadHistory);
                    break;
            }
            case 'P':
                {
                    loadHistoryFunction = new LoadHistory(TrippleJPMainScript.mainScript.LoadHistory);
                    break;
            }
            case 'A':
                {
                    loadHistoryFunction = new LoadHistory(STMainScript.mainScript.LoadHistory);
                    break;
            }
            case 'O':
                {
                    loadHistoryFunction = new LoadHistory(SingleJPMainScript.mainScript.LoadHistory);
                    break;
            }
        }
    }

    public void CloseButtonClick()
    {
        if (Globals.isMobile && m_auto != null)
            m_auto.GetComponent<Image>().gameObject.SetActive(true);
        string m_ltInfo = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
        // Here 'C' is looked for anywhere in lt_type, unlike Start's first-character test; for
        // such games the window closed is TripleMainScript's InfoWindowPrefab rather than
        // objHistory.
        if (!m_ltInfo.Contains("C"))
        {
            objHistory.SetActive(false);
        }
        else
            TripleMainScript.mainScript.InfoWindowPrefab.SetActive(false);
    }

    #endregion

    #region History Management

    public void OpenHistory()
    {
        string m_DrInfo = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        // Nothing happens while Globals.boolInteractable is false, and an empty list shows a
        // message instead of opening the window.
        if (Globals.boolInteractable)
        {
            if (Globals.listHistory.Count > 0)
            {
                if (Globals.isMobile && m_auto != null)
                    m_auto.GetComponent<Image>().gameObject.SetActive(false);
                string m_ltInfo = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
                objHistory.SetActive(true);
                // Rows are cleared and loaded only when not on mobile; on mobile the window is
                // just activated.
                if (!Globals.isMobile)
                {
                    objHistory.transform.Find("Panel").gameObject.SetActive(true);
                    objHistory.transform.Find("Scrollbar").gameObject.SetActive(true);
                    // The row list sits directly under objHistory for KJ-bound games and for
                    // lt_type containing 'C' or 'P', and under "Back" for the rest.
                    if (!Globals.isMobile)
                        DestoyAllRows((loadHistoryKJFunction != null || m_ltInfo.Contains("C") || m_ltInfo.Contains("P") ? objHistory.transform : objHistory.transform.Find("Back")).Find("Panel").transform.Find("PanelHistoryList").transform);
                    // Opening loads the whole list in one call, from 0 to the count, instead of a
                    // single page; pageno is left as it was.
                    startHistoryindex = 0;
                    endHistoryindex = Globals.listHistory.Count;
                    // 'N' games load through loadHistoryKJFunction, the others through loadHistoryFunction.
                    if (loadHistoryKJFunction != null)
                        loadHistoryKJFunction(objHistory, startHistoryindex, endHistoryindex);
                    else
                        loadHistoryFunction(objHistory, startHistoryindex, endHistoryindex);
                }
            }
            else
                MessageBox.Show("No History ");
        }
    }
    /// <summary>
    /// Destoies all child GameObjects of the passed Parent
    /// </summary>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static void DestoyAllRows(Transform parent)
    {

        // Only copies of the history row prefabs are destroyed, matched by their "(Clone)" names,
        // so other children of the list stay; for 'C' games on mobile the "Mob" row variants are
        // matched instead.
        foreach (Transform child in parent)
        {
            string m_ltInfo = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
            if (!m_ltInfo.Contains("C"))
            {
                if (child.gameObject.name == "HistoryElement(Clone)" || child.gameObject.name == "HistoryElementRC(Clone)")
                {
                    Destroy(child.gameObject);
                }
            }
            else
            {
                if (Globals.isMobile)
                {
                    if (child.gameObject.name == "HistoryElementMob(Clone)" || child.gameObject.name == "HistoryElementRCMob(Clone)")
                    {
                        Destroy(child.gameObject);
                    }
                }
                else
                {
                    if (child.gameObject.name == "HistoryElement(Clone)" || child.gameObject.name == "HistoryElementRC(Clone)")
                    {
                        Destroy(child.gameObject);
                    }
                }
            }
        }
    }



    public void prevpg()
    {
        // A start index of 0 means the first page is already shown.
        if (startHistoryindex == 0)
        {
            MessageBox.Show("No Record");
        }
        else
        {
            string m_ltInfo = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
            // For games other than 'C' and 'P' the list sits under "Back/Panel"; for those two it
            // sits under "Panel", with a separate list on mobile.
            if (!m_ltInfo.Contains("C") && !m_ltInfo.Contains("P"))
            {
                // For games other than 'C' and 'P' the list sits under "Back/Panel"; for those under
                // "Panel", with a separate list for mobile.
                DestoyAllRows(objHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform);
            }
            else
            {
                if (!Globals.isMobile)
                {
                    DestoyAllRows(objHistory.transform.Find("Panel").transform.Find("PanelHistoryList").transform);
                }
                else
                {
                    DestoyAllRows(objHistory.transform.Find("Panel").transform.Find("PanelHistoryListMob").transform);
                }
            }
            // Stepping back never goes below 0: with 10 per page, start 5 gives start 0 and end 5,
            // while start 20 gives start 10 and end 20.
            if (startHistoryindex - recordesOn1Page < 0)
            {
                endHistoryindex = startHistoryindex;
                startHistoryindex = 0;

            }
            else
            {
                startHistoryindex = startHistoryindex - recordesOn1Page;
                endHistoryindex = startHistoryindex + recordesOn1Page;
            }

            // pageno is counted from 1 as homepg and endpg set it, and moves by one per step.
            pageno--;
            page.text = pageno.ToString() + "/" + totalpg.ToString();
            loadHistoryFunction(objHistory, startHistoryindex, endHistoryindex);
        }
    }

    public void nextpg()
    {
        // An end index equal to the list count means the last page is already shown.
        if (endHistoryindex == Globals.listHistory.Count)
        {

            MessageBox.Show("No Record");
        }
        else
        {
            string m_ltInfo = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
            if (!m_ltInfo.Contains("C") && !m_ltInfo.Contains("P"))
            {
                DestoyAllRows(objHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform);
            }
            else
            {
                if (!Globals.isMobile)
                {
                    DestoyAllRows(objHistory.transform.Find("Panel").transform.Find("PanelHistoryList").transform);
                }
                else
                {
                    DestoyAllRows(objHistory.transform.Find("Panel").transform.Find("PanelHistoryListMob").transform);
                }
            }
            // When the whole list fits on one page, the same first page is loaded again from 0 to
            // the count.
            if (Globals.listHistory.Count < recordesOn1Page)
            {
                startHistoryindex = 0;
                endHistoryindex = Globals.listHistory.Count;
            }
            else
            {
                // The next page starts where the last one ended and is clamped to the list size:
                // with 23 records and 10 per page, end 20 gives start 20 and end 23.
                startHistoryindex = endHistoryindex;

                endHistoryindex = startHistoryindex + recordesOn1Page;
                if (endHistoryindex > Globals.listHistory.Count)
                {
                    endHistoryindex = Globals.listHistory.Count;
                }
            }

            pageno++;
            page.text = pageno.ToString() + "/" + totalpg.ToString();
            loadHistoryFunction(objHistory, startHistoryindex, endHistoryindex);
        }
    }

    public void homepg()
    {

        if (Globals.listHistory.Count > 0)
        {
            string m_ltInfo = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
            if (!m_ltInfo.Contains("C") && !m_ltInfo.Contains("P"))
            {
                DestoyAllRows(objHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform);
            }
            else
            {
                if (!Globals.isMobile)
                {
                    DestoyAllRows(objHistory.transform.Find("Panel").transform.Find("PanelHistoryList").transform);
                }
                else
                {
                    DestoyAllRows(objHistory.transform.Find("Panel").transform.Find("PanelHistoryListMob").transform);
                }
            }
            startHistoryindex = 0;
            // The first page ends at the count when the list fits on one page, otherwise after
            // recordesOn1Page rows.
            if (Globals.listHistory.Count <= recordesOn1Page)
            {
                endHistoryindex = Globals.listHistory.Count;
            }
            else
            {
                endHistoryindex = startHistoryindex + recordesOn1Page;
            }

            // Sets the paging counter back to the first page so prevpg and nextpg count from here.
            pageno = 1;
            page.text = pageno.ToString() + "/" + totalpg.ToString();
            loadHistoryFunction(objHistory, startHistoryindex, endHistoryindex);
        }
        else
        {
            MessageBox.Show("No Record");
        }
    }

    public void endpg()
    {
        if (Globals.listHistory.Count > 0)
        {
            string m_ltInfo = Encoding.ASCII.GetString(Globals.GameList[Globals.CurrentGameNumber].lt_type);
            if (!m_ltInfo.Contains("C") && !m_ltInfo.Contains("P"))
            {
                DestoyAllRows(objHistory.transform.Find("Back").transform.Find("Panel").transform.Find("PanelHistoryList").transform);
            }
            else
            {
                if (!Globals.isMobile)
                {
                    DestoyAllRows(objHistory.transform.Find("Panel").transform.Find("PanelHistoryList").transform);
                }
                else
                {
                    DestoyAllRows(objHistory.transform.Find("Panel").transform.Find("PanelHistoryListMob").transform);
                }
            }

            // The last page holds the remainder when the count is not a multiple of the page size:
            // 23 records at 10 per page give start 20 and end 23, while 30 records give start 20
            // and end 30.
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
                endHistoryindex = startHistoryindex + recordesOn1Page;

            }
            // The last page number equals totalpg, for example 3 for 23 records at 10 per page.
            pageno = totalpg;
            page.text = pageno.ToString() + "/" + totalpg.ToString();
            loadHistoryFunction(objHistory, startHistoryindex, endHistoryindex);
        }
        else
            MessageBox.Show("No Record");
    }
    #endregion
}
