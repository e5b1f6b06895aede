/*
 * Base pager for a history screen. It tracks PageCount, turns it into a record index range over
 * Globals.listHistory, clears the old rows and hands the range to the overridable AssignData.
 * Enabling the object hides the detail panel and jumps to the last page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// base Game history script Method
/// </summary>
public class GAME_HISTORY : MonoBehaviour
{
    /// <summary>
    /// Rows per page; page n starts at n times this value and ends just before the next page's
    /// start.
    /// </summary>
    [SerializeField] internal int NumberOfhistoryElementPerPage = 2;
    [SerializeField] internal string TimerGameName;
    [SerializeField] internal string SpinGameName;
    [SerializeField] internal Text GameNameText;
    [SerializeField] internal GameObject histroyPrefab;
    [SerializeField] internal GameObject winPrefab;
    [SerializeField] internal GameObject historyElementParent;
    [SerializeField] internal GameObject winElementParent;
    [SerializeField] internal GameObject winBetPanel;
    [SerializeField] internal Button NextPageButton;
    [SerializeField] internal Button PriviousPageButton;
    [SerializeField] internal Button StartPageButton;
    [SerializeField] internal Button EndPageButton;
    [SerializeField] internal Button CloseCanvasButton;
    [SerializeField] internal Button CloseWinBetPanelButton;
    [SerializeField] internal Text PagesCountText;
    [SerializeField] internal Text TotalWinText;
    [SerializeField] internal Text TotalBetText;
    [SerializeField] internal Text WinBetTranID;
    [SerializeField] internal Text leftText;
    [SerializeField] internal Text RightText;
    /// <summary>
    /// Zero-based current page; it starts at -1 in Awake and is set to the last page each time the
    /// object is enabled.
    /// </summary>
    internal int PageCount;

    void Awake()
    {
        NextPageButton.onClick.AddListener(NextPage);
        PriviousPageButton.onClick.AddListener(PriviousPage);
        StartPageButton.onClick.AddListener(StartPage);
        CloseCanvasButton.onClick.AddListener(CloseCanvas);
        EndPageButton.onClick.AddListener(EndPage);
        CloseWinBetPanelButton.onClick.AddListener(CloseWinBetPanel);
        PageCount = -1;
    }

    void CloseWinBetPanel()
    {
        print("AAAAAa");
        winBetPanel.SetActive(false);
    }

    void CloseCanvas()
    {
        Globals.ACTION_CLOSE_HISTORY();
    }

    internal void DestroyChildrens(Transform _parent)
    {
        // Child 0 is kept, so a parent holding only that child needs no work. Unity's Destroy is
        // deferred to the end of the frame, so childCount does not shrink while the loop runs.
        if (_parent.childCount <= 1)
            return;
        for (int i = 1; i < _parent.childCount; i++)
        {
            Destroy(_parent.GetChild(i).gameObject);
        }
    }

    void OnEnable()
    {
        winBetPanel.SetActive(false);
        EndPage();


    }

    void OpenHistory()
    {
        // Example: PageCount 2 at 2 per page asks AssignData for records 4 up to 6.
        int MinRange = PageCount * NumberOfhistoryElementPerPage;
        int MaxRange = MinRange + NumberOfhistoryElementPerPage;
        DestroyChildrens(historyElementParent.transform);
        AssignData(MinRange, MaxRange);
        print("PageCount " + PageCount + "  Min Range  => " + MinRange + "  Max Range  =>" + MaxRange);
    }

    void NextPage()
    {
        // This is the next page's start index; if it is at or past the record count, the page is
        // not advanced.
        int MinRange = PageCount * NumberOfhistoryElementPerPage + NumberOfhistoryElementPerPage;
        if (MinRange >= Globals.listHistory.Count)
        {
            MessageBox.Show("Record Not Found");
            return;
        }
        PageCount++;
        OpenHistory();
    }

    void PriviousPage()
    {
        if (PageCount <= 0)
        {
            MessageBox.Show("Record Not Found");
            return;
        }
        PageCount--;
        OpenHistory();
    }

    void StartPage()
    {
        PageCount = 0;
        OpenHistory();
    }

    void EndPage()
    {
        // Integer division gives the last page index. Example: 5 records at 2 per page gives 2,
        // while an empty list at 1 per page gives -1, which the clamp raises to 0.
        PageCount = (Globals.listHistory.Count - 1) / NumberOfhistoryElementPerPage;
        if (PageCount < 0)
        {
            PageCount = 0;
        }
        OpenHistory();
    }

    /// <summary>
    /// Empty in the base; subclasses fill rows for the given range.
    /// </summary>
    public virtual void AssignData(int startPoint, int EndPoint)
    {

    }
}
