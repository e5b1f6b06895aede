/*
 * Runs the result wheel for one round. play() turns on the spindle colliders and audio, writes the
 * winning digits and jackpot material, fires the wheel and jackpot Animator triggers and locks the
 * home button. showWin() queues a win marker for the winning cell and finishes by syncing with the
 * latest draw. ResetAnim() stops the audio, refreshes the last draw, restarts the broadcast
 * receiver and clears bets. The static winno, written by SetWheelNumbers, is the cell index that
 * showWin reads, so SetWheelNumbers must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SingleJPRotateWheelScript : MonoBehaviour
{
    /// <summary>
    /// Set true by play() and cleared by SingleJPResultanimScript.SingleResultAnimEnd.
    /// </summary>
    public bool resetAnimFlag;
    private bool rotateWheelFlag = true;
    private Animator wheelAnimatorController;
    private DateTime dateTimeObject;
    private SingleJPMainScript mainScriptObject;
    public bool m_showwin;

    public GameObject mainScriptGameobject;
    public Text timerText;
    public GameObject playerPrefsGameObject;
    public Text[] wheelText;

    private bool uiIntractible;

    /// <summary>
    /// Number last passed to SetWheelNumbers; it is the index into m_wheelSPrites,
    /// SingleJPMainScript.singleBet and SingleJPBetButtons.m_singleBUtScript.
    /// </summary>
    public static int winno = 0;

    public static SingleJPRotateWheelScript objRatatewheescript;

    public Text ResultText;

    public Animator ResultAnimatorController;
    public Animator jackpotAnimatorcontroller;
    public MeshRenderer sphere;
    public Material[] sphereMaterial;
    public GameObject m_WheelSpindleCollider;
    CircleCollider2D[] CircularCollider;

    public GameObject Spindel;
    public Sprite[] m_wheelSPrites;
    public Image m_targetImage;

    void Start()
    {
        CircularCollider = new CircleCollider2D[20];
        // Holds every CircleCollider2D on the spindle object; the enable and disable loops cover
        // however many are found.
        CircularCollider = m_WheelSpindleCollider.GetComponents<CircleCollider2D>();
        objRatatewheescript = this;
        wheelAnimatorController = GetComponent<Animator>();
        mainScriptObject = mainScriptGameobject.GetComponent<SingleJPMainScript>();
        uiIntractible = true;
    }

    void Update()
    {

        dateTimeObject = DateTime.Now;

        if (rotateWheelFlag && dateTimeObject.Minute % 2 == 0 && dateTimeObject.Second == 0)
        {
        }
    }

    public void m_WheelSpindleColliderOff()
    {
        for (int i = 0; i < CircularCollider.Length; i++)
        {
            CircularCollider[i].enabled = false;
        }
    }


    public void play()
    {

        Spindel.transform.GetComponent<AudioSource>().Play();
        Debug.Log("MMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMMM");
        for (int i = 0; i < CircularCollider.Length; i++)
        {
            CircularCollider[i].enabled = true;
        }
        resetAnimFlag = true;
        // Labels and sphere material are set from the current winning and jackpot numbers before
        // the Animator triggers fire.
        SetWheelNumbers(SingleJPMainScript.GetWinningNumber());
        SetJackpotNumber(SingleJPMainScript.GetJackpotNumber());
        wheelAnimatorController.SetTrigger("Play");
        jackpotAnimatorcontroller.SetTrigger("JackPotPlay");
        uiIntractible = false;
        SingleJPMainScript.mainScript.homeButton.interactable = false;

        // The transaction id is shown only when something was staked this round; otherwise the
        // label is emptied.
        if (Globals.TotalBet > 0)
        {
            SingleJPMainScript.mainScript.txttranid.text = Client.clientObj.trans_id.ToString();
        }
        else
        {
            SingleJPMainScript.mainScript.txttranid.text = string.Empty;
        }


    }
   public void showWin()
    {
        SingleJPMainScript.mainScript.ShowSingletargetResult(false);

        // A win marker is queued only when there was a total stake and the winning cell itself
        // held a stake; for example, winno 7 with singleBet[7] = 0 queues nothing.
        if (Globals.TotalBet > 0 &&SingleJPMainScript.singleBet[winno] > 0)
        {
            Globals.WinObjs m_temp;

            m_temp = new Globals.WinObjs();
            m_temp.m_sped = 1.0f;
            m_temp.WinObj = SingleJPBetButtons.m_singleBUtScript[winno].m_win.gameObject;
            print(winno + "win");
            Globals.m_winObj.Add(m_temp);
            SingleJPMainScript.mainScript.winPos = SingleJPBetButtons.m_singleBUtScript[winno].m_win.transform.localPosition;
            SingleJPMainScript.mainScript.totalWinText.text = Globals.ConvertToDisplayMoney(Globals.TotalWin);
            SingleJPMainScript.mainScript.StartCoroutine("StartBlink");

        }

        if (Globals.m_winObj.Count > 0)
        {
            SingleJPMainScript.mainScript.m_winimage.SetActive(true);
        }
        if (Globals.TotalWin > 0)
        {
            SingleJPMainScript.mainScript.GetComponent<AudioSource>().PlayOneShot(SingleJPMainScript.mainScript.win);
            SingleJPMainScript.mainScript.GetComponent<AudioSource>().PlayOneShot(SingleJPMainScript.mainScript.win1);
        }
        // With nothing queued, the main script's OffWin coroutine is started, hosted on this
        // component.
        if (Globals.m_winObj.Count == 0) { StartCoroutine(SingleJPMainScript.mainScript.OffWin()); }



        // Runs last, so the displayed number is corrected to the latest draw after the win checks.
        SingleJPResultanimScript.objResultanimScript.SingleResultAnimEnd();

    }

    public void ResetAnim()
    {
        Spindel.transform.GetComponent<AudioSource>().Stop();
        Debug.Log("TTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTTT");
        print("End anim");
        Globals.GetLastDraw();

        Globals.RestartBroadcastReseiver(false);

        SingleJPMainScript.mainScript.ClearBets();

        uiIntractible = true;

    }

    public void SetJackpotNumber(int input)
    {
        // input indexes sphereMaterial directly, so it must lie within that array.
        sphere.material = sphereMaterial[input];
        print(input + " input");
    }

    public void SetWheelNumbers(int input)
    {
        winno = input;

        // Each label gets the next digit, wrapping at 10: input 8 with four labels writes 8, 9, 0,
        // 1. winno keeps the original value, which picks the sprite.
        for (int i = 0; i < wheelText.Length; i++)
        {
            wheelText[i].text = ((input % 10).ToString());
            input++;
        }
        m_targetImage.sprite = m_wheelSPrites[winno];
    }

    public void showResult()
    { 
        ResultText.text = SingleJPMainScript.GetWinningNumber().ToString();
        ResultAnimatorController.SetTrigger("Play");
       
    }
}
