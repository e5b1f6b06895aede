/*
 * Builds a history detail panel under CanvasHistory for one transaction. The header shows TOTAL
 * WIN or TOTAL BET along with the TransactionID. Each Globals.listHistory entry whose trans_id
 * matches adds one row per tuple, showing its series, stake and payout. A row wins when its series
 * starts with the same character as the entry's result; winning rows are coloured red and paid at
 * Globals.SinglePay, and the others pay zero. In total-win mode the losing rows are destroyed, so
 * only winning rows remain.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// OPen up the history to display the data including the Total Bet or the Total Win
/// </summary>
public class STHistoryDetailScript : MonoBehaviour {
    public int TransactionID;
    public GameObject m_historyDetail;
    public GameObject m_historyDetailElement;
    bool numberExists=false;
    //active when total win is Open
    public bool m_totalWinOpen = false;
    /// <summary>
    /// Displays the stored history data, when we click on History Tab
    /// </summary>
    public void OpenHistoryDetails()
    {
        GameObject go = GameObject.Instantiate(m_historyDetail);
        go.transform.SetParent(GameObject.Find("CanvasHistory").transform, false);
        numberExists = false;
        if (m_totalWinOpen)
        {
            go.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "TOTAL WIN";
            go.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
        }
        else
        {
            go.transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = "TOTAL BET";
            go.transform.GetChild(0).transform.GetChild(0).transform.GetChild(1).GetComponent<Text>().text = TransactionID.ToString();
        }
        for (int i = 0; i < Globals.listHistory.Count; i++)
        {
            
            string result = Globals.listHistory[i].result.ToString();
            if (System.Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID)
            {
                for (int j = 0; j < Globals.listHistory[i].nooftupple; j++)
                {
                    float singlePayment = 0;
                    GameObject go1 = GameObject.Instantiate(m_historyDetailElement) as GameObject;
                    go1.transform.SetParent(go.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0).transform, false);
                    string tempSeries=string.Empty;
                    tempSeries = Globals.listHistory[i].series[j];
                    // Only the first characters are compared; for example, series "7" and result
                    // "7" match. An empty series or result string throws an index exception here.
                    if (tempSeries[0] == result[0])
                    {
                        numberExists = true;
                        singlePayment = Globals.SinglePay;
                        
                    }
                    go1.transform.GetChild(0).GetComponentInChildren<Text>().text = tempSeries.ToString();
                    // The payout text is the stake times singlePayment. For example, a stake of 10
                    // with a SinglePay of 9 shows "10 : 90", and a losing row shows "10 : 0".
                    go1.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory[i].nbet[j].ToString()+" : "+(Globals.listHistory[i].nbet[j]* singlePayment).ToString();
                    if (numberExists)
                    {
                        // Reset here so the flag applies only to the current row.
                        numberExists = false;
                        go1.transform.GetComponent<Image>().color = Color.red;
                    }
                    else if (m_totalWinOpen)
                    {
                        Destroy(go1);
                    }
                }
             }
        }
        
    }
}
