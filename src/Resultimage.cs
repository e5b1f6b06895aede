/*
 * Drives the result display for three reels. DotweenPLAY enables a reel audio source and plays the
 * trigger sound. It fills the reel digit texts from num1 to num3, starts three slot animations and
 * launches coroutines. Those coroutines stop the sound after 3 seconds and then run the win image
 * and result animations. The other public methods show, hide or stretch slot visuals, and the
 * static field lets other scripts reach this instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Resultimage : MonoBehaviour
{
    public GameObject slot1;
    public GameObject slot2;
    public GameObject slot3;
    public GameObject slot1Element;
    public GameObject slot2Element;
    public GameObject slot3Element;


    public GameObject Duplicateslot1;
    public GameObject Duplicateslot2;
    public GameObject Duplicateslot3;
    public GameObject m_winResultCanvas;
    /// <summary>
    /// Set in Awake, so other scripts can use it from their own Start.
    /// </summary>
    public static Resultimage resultimageobj;
    public Animator m_WinimageAnim;

    /// <summary>
    /// Created in Start with one entry per reel, indexed 0 to 2. EnableSlotOriginal and Enabltext
    /// read these colours.
    /// </summary>
    [HideInInspector()]
    public Color[] TextColor;

    private void Awake()
    {
        resultimageobj = this;
    }

    private void Start()
    {
        TextColor = new Color[3];
    }

    /// <summary>
    /// Restores the normal reel layout. The elements move back to their anchor objects' positions,
    /// the label scale returns to 1, the slot images become visible, the text colours are restored
    /// and the win result canvas is hidden. Each duplicate reel must have at least 40 children.
    /// </summary>
    private void EnableSlotOriginal()
    {
        MatkaMainScript.mainScript.element1.transform.localPosition = MatkaMainScript.mainScript.toadjustanchorobj1.transform.localPosition;
        MatkaMainScript.mainScript.element2.transform.localPosition = MatkaMainScript.mainScript.toadjustanchorobj2.transform.localPosition;
        MatkaMainScript.mainScript.element3.transform.localPosition = MatkaMainScript.mainScript.toadjustanchorobj3.transform.localPosition;
        for (var i = 0; i < 40; i++)
        {
            Duplicateslot1.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            Duplicateslot2.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            Duplicateslot3.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
        slot1.transform.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
        slot2.transform.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
        slot3.transform.GetComponent<Image>().color = new Color(255f, 255f, 255f, 255f);
        // The label Text sits at a different depth in the desktop and mobile hierarchies.
        if (!Globals.isMobile)
        {
            slot1Element.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[0];
            slot2Element.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[1];
            slot3Element.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[2];
        }
        else
        {
            slot1.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[0];
            slot2.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[1];
            slot3.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[2];
        }

        m_winResultCanvas.SetActive(false);
    }

    /// <summary>
    /// Resets only the label scale, leaving positions, colours and the canvas untouched.
    /// </summary>
    private void EnabletextSlotOriginal()
    {
        for (var i = 0; i < 40; i++)
        {
            Duplicateslot1.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            Duplicateslot2.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            Duplicateslot3.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Sets the first label colours and stretches every label three times horizontally.
    /// EnableSlotOriginal or EnabletextSlotOriginal sets the scale back to 1.
    /// </summary>
    public void Enabltext()
    {
        Duplicateslot1.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[0];
        Duplicateslot2.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[1];
        Duplicateslot3.transform.GetChild(0).GetChild(0).GetComponent<Text>().color = TextColor[2];
        for (var i = 0; i < 40; i++)
        {
            Duplicateslot1.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(3f, 1f, 1f);
            Duplicateslot2.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(3f, 1f, 1f);
            Duplicateslot3.transform.GetChild(i).GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(3f, 1f, 1f);
        }
    }

    public void DisableSlotOriginal()
    {
        Debug.Log("disable" + Globals.totalWin + string.Empty + Globals.TotalWin);

        // Zero alpha hides the slot images while their objects stay active.
        slot1.transform.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        slot2.transform.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
        slot3.transform.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
    }

    public void DotweenPLAY()
    {
        if (Globals.isMobile)
        {
            // On mobile the audio source lives deep under the win result canvas, and on desktop it
            // is on the first duplicate reel child.
            if (!MatkaMainScript.mainScript.m_WinResultCanvas.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<AudioSource>().enabled)
            {
                MatkaMainScript.mainScript.m_WinResultCanvas.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<AudioSource>().enabled = true;
            }
        }
        else
        {
            if (!Duplicateslot1.transform.GetChild(0).GetComponent<AudioSource>().enabled)
            {
                Duplicateslot1.transform.GetChild(0).GetComponent<AudioSource>().enabled = true;
            }
        }
        if (Triggercollider.m_triggercolliderobj.audio != null)
        {
            Triggercollider.m_triggercolliderobj.audio.PlayOneShot(Triggercollider.m_triggercolliderobj.audio.clip);
        }

        // The sound-stop coroutine is started before the digits are set, so its 3 seconds count
        // from here.
        StartCoroutine(DotweenPLAYWaitAnim());

        for (var index = 0; index < MatkaMainScript.mainScript.text4.Length; index++)
        {
            // Each group of ten texts shows the digits in order, starting at the result number.
            // Example: num1 = 7 and index 12 give (2 + 7) % 10 = 9.
            MatkaMainScript.mainScript.text4[index].text = ((index % 10 + MatkaMainScript.mainScript.num1) % 10).ToString();
            MatkaMainScript.mainScript.text5[index].text = ((index % 10 + MatkaMainScript.mainScript.num2) % 10).ToString();
            MatkaMainScript.mainScript.text6[index].text = ((index % 10 + MatkaMainScript.mainScript.num3) % 10).ToString();
        }

        Debug.Log("disable" + Globals.totalWin + string.Empty + Globals.TotalWin);

        // The three reels are passed increasing values of 2.0, 2.5 and 3.0.
        MatkaMainScript.mainScript.slot4Anim.PlaySlotAnimation(2.0f);
        MatkaMainScript.mainScript.slot5Anim.PlaySlotAnimation(2.5f);
        MatkaMainScript.mainScript.slot6Anim.PlaySlotAnimation(3.0f);
        // The bound comes from text4, so text1 to text3 must be at least as long.
        for (var i = 0; i < MatkaMainScript.mainScript.text4.Length; i++)
        {
            MatkaMainScript.mainScript.text1[i].text = ((i % 10 + MatkaMainScript.mainScript.num1) % 10).ToString();
            MatkaMainScript.mainScript.text2[i].text = ((i % 10 + MatkaMainScript.mainScript.num2) % 10).ToString();
            MatkaMainScript.mainScript.text3[i].text = ((i % 10 + MatkaMainScript.mainScript.num3) % 10).ToString();
        }

        StartCoroutine(WaitForWinImageAnim());
    }

    private IEnumerator DotweenPLAYWaitAnim()
    {
        yield return new WaitForSeconds(3);
        Triggercollider.m_triggercolliderobj.audio.Stop();
    }

    /// <summary>
    /// With a win, the image animation state is set to 1 after 4 seconds, and ReverseWinImage sets
    /// it to 2 two seconds later. The result animation is set to 2 at 7 seconds with a win and at 3
    /// seconds without.
    /// </summary>
    private IEnumerator WaitForWinImageAnim()
    {
        if (Globals.totalWin > 0)
        {
            yield
            return new WaitForSeconds(4);
            m_WinimageAnim.SetInteger("WinImageanim", 1);
            StartCoroutine(ReverseWinImage());
            yield return new WaitForSeconds(3f);
        }
        else
        {
            yield return new WaitForSeconds(3f);
        }

        MatkaMainScript.mainScript.m_resultanim.SetInteger("ResultAnim", 2);
    }

    /// <summary>
    /// The win clip is played twice in the same frame on the second AudioSource of mainScript,
    /// which must have at least two.
    /// </summary>
    private IEnumerator ReverseWinImage()
    {
        if (Globals.totalWin > 0)
        {
            MatkaMainScript.mainScript.GetComponents<AudioSource>()[1].PlayOneShot(MatkaMainScript.mainScript.win1);
            MatkaMainScript.mainScript.GetComponents<AudioSource>()[1].PlayOneShot(MatkaMainScript.mainScript.win1);
        }
        yield return new WaitForSeconds(2f);
        m_WinimageAnim.SetInteger("WinImageanim", 2);
    }

    private void Update()
    {
    }
}
