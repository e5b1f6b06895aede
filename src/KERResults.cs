/*
 * Shows recent draw results as coloured numbers. Start subscribes Obj_OnResultHit to the
 * KERMainScript on KERGAMEHOLDER. Each hit destroys objects tagged "Result" and writes the newest
 * results into the fixed children of Results through ResultInstantiate. Numbers listed in RedColor
 * show red, "00" shows green as 0, and all others show yellow; LatestResult copies the last value
 * written. ResultInstantite applies the same colour rule to a new prefab instance under parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class KERResults : MonoBehaviour {

    public GameObject     Prefab;
    public Text           LatestResult;
    bool ONlyOnce;
    public Transform parent;
    int count = 0;
    public GameObject Results;
    /// <summary>
    /// Two-digit strings compared against the trimmed result text, so the results must keep their
    /// leading zero.
    /// </summary>
    string[] RedColor = { "01", "03", "05", "07", "09", "12", "14", "16", "18", "19", "21", "23", "25", "27", "30", "32", "34", "36" };

    // Use this for initialization
    void Start()
    {
        // Start throws if no object named KERGAMEHOLDER with a KERMainScript exists.
        KERMainScript kERMainScript = GameObject.Find("KERGAMEHOLDER").GetComponent<KERMainScript>();
        kERMainScript.OnResultHit += Obj_OnResultHit;
    }

    private void Obj_OnResultHit(object sender, System.EventArgs e)
    {
        count = 0;
        GameObject[] previousResults = GameObject.FindGameObjectsWithTag("Result");
        for (int i = 0; i < previousResults.Length; i++)
        {
            Destroy(previousResults[i]);
        }
        if (Globals.DrawResultList.Count == 0)
        {
            return;
        }
        // Fills one child per result, oldest first. With 12 results and 10 children, temp is 2,
        // and GetRange(2, 10) takes the last 10. With fewer results than children, only the first
        // Count children are filled.
        if (Globals.DrawResultList.Count >= Results.transform.childCount)
        {
            int temp = Globals.DrawResultList.Count - Results.transform.childCount;
            foreach (Globals.krdb_getResults item in Globals.DrawResultList.GetRange(temp, Results.transform.childCount))
            {
                ResultInstantiate(count, System.Text.Encoding.ASCII.GetString(item.slno));
                count++;
            }
        }
        else
        {
            foreach (Globals.krdb_getResults item in Globals.DrawResultList)
            {
                ResultInstantiate(count, System.Text.Encoding.ASCII.GetString(item.slno));
                count++;
            }
        }
    }

    /// <summary>
    /// Hides the marker (child 0) of every slot, then marks only slot Listcount. The loop stops on
    /// a red match or "00". Any other value runs all 18 passes, and each pass rewrites the slot in
    /// yellow, so it ends yellow. A red value such as "07" is written yellow in the first 3 passes
    /// and then red when it matches at index 3.
    /// </summary>
    public void ResultInstantiate(int Listcount, string Result)
    {
        for (int i = 0; i < Results.transform.childCount; i++)
        {
            Results.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
        }

        for (int i = 0; i < RedColor.Length; i++)
        {
            if (Result.Trim() == RedColor[i])
            {
                // TrimStart('0') turns "07" into "7".
                Results.transform.GetChild(Listcount).GetComponent<Text>().text = Result.TrimStart('0').Trim();
                Results.transform.GetChild(Listcount).GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
                Results.transform.GetChild(Listcount).GetComponent<Text>().color = Color.red;
                LatestResult.text = Result.TrimStart('0').Trim();
                LatestResult.color = Color.red;
                Results.transform.GetChild(Listcount).GetChild(0).gameObject.SetActive(true);
                break;
            }
            else if (Result.Trim() == "00")
            {
                Results.transform.GetChild(Listcount).GetComponent<Text>().text = "0";
                Results.transform.GetChild(Listcount).GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                Results.transform.GetChild(Listcount).GetComponent<Text>().color = Color.green;
                LatestResult.text = "0";
                LatestResult.color = Color.green;
                Results.transform.GetChild(Listcount).GetChild(0).gameObject.SetActive(true);
                break;
            }
            else
            {
                Results.transform.GetChild(Listcount).GetComponent<Text>().text = Result.TrimStart('0').Trim();
                Results.transform.GetChild(Listcount).GetComponent<Text>().alignment = TextAnchor.MiddleRight;
                Results.transform.GetChild(Listcount).GetComponent<Text>().color = Color.yellow;
                LatestResult.text = Result.TrimStart('0').Trim();
                LatestResult.color = Color.yellow;
                Results.transform.GetChild(Listcount).GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// SetParent adds GO as the last child of parent, so for red and yellow values LatestResult
    /// reads GO's own text back. The false argument keeps the prefab's local layout.
    /// </summary>
    public void ResultInstantite(Globals.krdb_getResults item)
    {
        GameObject GO = Instantiate(Prefab);
        GO.transform.SetParent(parent, false);
        string temp = System.Text.Encoding.ASCII.GetString(item.slno);
        for (int i = 0; i < RedColor.Length; i++)
        {
            if (temp.Trim() == RedColor[i])
            {
                GO.GetComponent<Text>().text = temp.TrimStart('0');
                GO.GetComponent<Text>().color = Color.red;
                GO.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
                LatestResult.text = parent.GetChild(parent.childCount - 1).GetComponent<Text>().text.Trim();
                LatestResult.color = Color.red;
                break;
            }
            else if (temp.Trim() == "00")
            {
                GO.GetComponent<Text>().text = "0";
                GO.GetComponent<Text>().color = Color.green;
                GO.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                LatestResult.text = "0";
                LatestResult.color = Color.green;
                break;
            }
            else
            {
                GO.GetComponent<Text>().text = temp.TrimStart('0');
                GO.GetComponent<Text>().color = Color.yellow;
                GO.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
                LatestResult.text = parent.GetChild(parent.childCount - 1).GetComponent<Text>().text.Trim();
                LatestResult.color = Color.yellow;
            }
        }
    }

}
