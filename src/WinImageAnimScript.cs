/*
 * Plays the win banner. OnEnable hides the banner image and its first 31 children, resets the 30
 * stars to the red sprite at normal scale, sets the Animator's WinImage to 1 and starts
 * WinImageWait. That coroutine keeps the amount text hidden for one second and writes the win
 * amount formatted for the active scene. It then arms the star blinking and, after two more
 * seconds, sets WinImage to 2. Update turns each blink flag into one coroutine start, and the four
 * blink coroutines chain: each sets the next one's flag when it reaches the second star and
 * re-arms its own flag when its pass ends. As a result, several lit stars chase along the row in a
 * repeating loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinImageAnimScript : MonoBehaviour
{

    /// <summary>
    /// Each flag, when set, makes Update start its blink coroutine once and clear the flag.
    /// </summary>
    bool controlupdate;
    bool controlupdateopposite;
    bool controlupdate1;
    bool controlupdate2;
    public Animator m_WinImageAnim;
    public GameObject m_winimageObj;
    public GameObject m_starimages;

    public Sprite m_starred;
    public Sprite m_starWhite;
    string Amount;

    private void OnEnable()
    {
        m_winimageObj.transform.GetComponent<Image>().enabled = false;
        // The banner needs at least 31 children; child 30 holds the amount text.
        for (int i = 0; i < 31; i++)
        {
            m_winimageObj.transform.GetChild(i).GetComponent<Image>().enabled = false;
        }
        // Stars are children 0 through 29 of m_starimages.
        for (int i = 0; i <= 29; i++)
        {
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starred;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        }
        m_WinImageAnim.SetInteger("WinImage", 1);
        StartCoroutine(WinImageWait());
    }

    IEnumerator WinImageWait()
    {
        m_winimageObj.transform.GetChild(30).GetChild(0).GetComponent<Text>().enabled = false;
        yield return new WaitForSeconds(1.0f);
        m_winimageObj.transform.GetChild(30).GetChild(0).GetComponent<Text>().enabled = true;
        // Triple scenes format Globals.TotalWin with ConvertToDisplayMoney, while single and
        // double scenes print Globals.totalWin to two decimals, so 12.5 becomes 12.50. In any
        // other scene Amount keeps its previous value.
        if (SceneManager.GetActiveScene().name == "TripleJackpot" || SceneManager.GetActiveScene().name == "TripleJPMobile")
        {
             Amount = Globals.ConvertToDisplayMoney(Globals.TotalWin);           
            Debug.Log(SceneManager.GetActiveScene().name + "SSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSS");
        }
        if (SceneManager.GetActiveScene().name == "SingleTargetJP")
        {
             Amount = string.Format("{0:0.00}", Globals.totalWin);            
            Debug.Log(SceneManager.GetActiveScene().name + "SSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSS");
        }
        if (SceneManager.GetActiveScene().name == "DOUBLEJP")
        {
             Amount = string.Format("{0:0.00}", Globals.totalWin);            
            Debug.Log(SceneManager.GetActiveScene().name + "SSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSSS");
        }
        m_winimageObj.transform.GetChild(30).GetChild(0).GetComponent<Text>().text = Amount;

        // Starts the first blink coroutine on the next Update.
        controlupdate = true;
        yield return new WaitForSeconds(2.0f);
        m_WinImageAnim.SetInteger("WinImage", 2);

    }

    public void Disableimage()
    {
        m_winimageObj.SetActive(false);
    }

    public void AmoutInsert()
    {
    }

    /// <summary>
    /// Turns back on the banner images that OnEnable hid.
    /// </summary>
    public void Enableimage()
    {
        m_winimageObj.transform.GetComponent<Image>().enabled = true;
        for (int i = 0; i < 31; i++)
        {
            m_winimageObj.transform.GetChild(i).GetComponent<Image>().enabled = true;
        }
    }

    void Update()
    {
        // Clearing each flag before starting its coroutine keeps it to one start per set.
        if (controlupdate)
        {
            controlupdate = false;
            StartCoroutine(StarBlinking());
        }
        if (controlupdateopposite)
        {
            controlupdateopposite = false;
            StartCoroutine(StarBlinkingopp());
        }
        if (controlupdate1)
        {
            controlupdate1 = false;
            StartCoroutine(StarBlinking1());
        }
        if (controlupdate2)
        {
            controlupdate2 = false;
            StartCoroutine(StarBlinking2());
        }

    }

    IEnumerator StarBlinking2()
    {
        for (int i = 0; i <= 29; i++)
        {
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starWhite;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
            // Each star is white and 1.5 times larger for 0.051 s, so one pass over 30 stars takes
            // about 1.53 s.
            yield return new WaitForSeconds(0.051f);
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starred;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        // The last link re-arms only itself and starts no further coroutine.
        controlupdate2 = true;

    }

    IEnumerator StarBlinking1()
    {
        for (int i = 0; i <= 29; i++)
        {
            // At the second star this pass sets StarBlinking2's flag, so that wave trails one star
            // behind.
            if (i == 1)
            {
                controlupdate2 = true;
            }
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starWhite;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
            yield return new WaitForSeconds(0.051f);
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starred;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        controlupdate1 = true;

    }

    IEnumerator StarBlinkingopp()
    {
        for (int i = 0; i <= 29; i++)
        {
            if (i == 1)
            {
                controlupdate1 = true;
            }
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starWhite;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
            yield return new WaitForSeconds(0.051f);
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starred;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        controlupdateopposite = true;

    }

    IEnumerator StarBlinking()
    {
        for (int i = 0; i <= 29; i++)
        {
            if (i == 1)
            {
                controlupdateopposite = true;
            }
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starWhite;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
            yield return new WaitForSeconds(0.051f);
            m_starimages.transform.GetChild(i).GetComponent<Image>().sprite = m_starred;
            m_starimages.transform.GetChild(i).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        controlupdate = true;
    }
}
