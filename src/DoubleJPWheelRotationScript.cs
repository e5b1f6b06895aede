/*
 * Runs the result wheels. RotateWheels splits the winning number into two digits, labels both
 * wheels, sets the jackpot sphere's material and starts the wheel and jackpot animations with
 * sound. WheelStop then stops the sound and calls DoubleMainSCript to show the result and the win.
 * DoubleMainSCript.boolAnimover is false between the two calls. The static wheelRotationScript and
 * winners give static access to the last started instance and the drawn digits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DoubleJPWheelRotationScript : MonoBehaviour
{
    public GameObject wheel1, wheel2, m_exBT;
    public Text[] wheel1Text, wheel2Text, resultText;
    public Animator WheelAnimator;
    public static bool m_animDone;

    public static DoubleJPWheelRotationScript wheelRotationScript;

    public MeshRenderer sphere;
    public Material[] sphreMaterial;
    public Animator DoubleJackpotAnimator;

    private Rigidbody2D[] rb = new Rigidbody2D[3];
    private float torque;

    /// <summary>
    /// Slot 0 holds the outer digit and slot 1 the inner digit; slot 2 is not written here.
    /// </summary>
    public static int[] winners = new int[3];
    public int OuterNumber, InnerNumber;
    AudioSource audio;
    private void Start()
    {
        wheelRotationScript = this;
        // Start also points VirtualKeybourdScript's current field to the scene's active
        // EventSystem.
        VirtualKeybourdScript.current = UnityEngine.EventSystems.EventSystem.current;
        audio = GetComponent<AudioSource>();
    }

    private IEnumerator showresult()
    {
        // It only waits twenty seconds and does nothing afterwards.
        yield return new WaitForSeconds(20);
    }

    public void RotateWheels()
    {
        DoubleMainSCript.boolAnimover = false;
        Debug.Log("AAAAAAAAAAAAAAAAAFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFf");
        if (DoubleMainSCript.objDoubleMainSCript.txttranid != null)
        {
            // The transaction id is shown only when a bet was placed; otherwise the label is
            // cleared.
            if (Globals.TotalBet > 0)
            {
                DoubleMainSCript.objDoubleMainSCript.txttranid.text = "TranID : " + Client.clientObj.trans_id.ToString();
            }
            else
            {
                DoubleMainSCript.objDoubleMainSCript.txttranid.text = string.Empty;
            }
        }
        Debug.Log("AAAAAAAAAAAAAAAAAAAAaa");
        DoubleMainSCript.objDoubleMainSCript.WheelWinimg.SetActive(false);
        SeparateNumbers(DoubleMainSCript.GetWinningNumber());
        wheelRotationScript.SetJackpotNumber(DoubleMainSCript.GetJackpotNumber());
        SetWheelNumbers(winners);
        WheelAnimator.SetTrigger("Play");
        audio.Play();
        DoubleJackpotAnimator.SetTrigger("DoubleJPPlay");
    }

    public void SeparateNumbers(int input)
    {
        int result = input;
        // Example: 47 gives outer 4 and inner 7. Only the tens and units digits are kept, so 147
        // also gives 4 and 7.
        OuterNumber = winners[0] = (result / 10) % 10;
        InnerNumber = winners[1] = result % 10;
    }

    private void SetWheelRotation(GameObject wheel, int number)
    {
        // Each step is 36 degrees, a tenth of a turn for ten numbers, and is added to the current
        // rotation instead of replacing it.
        wheel.transform.Rotate(new Vector3(0, 0, number * 36));
    }

    public void SetWheelNumbers(int[] input)
    {
        // Labels start at the winning digit and wrap at 10, so the first label always shows the
        // result: 7 gives 7, 8, 9, 0 and on to 6. Each wheel needs ten labels.
        int x = input[0];
        for (int i = 0; i < 10; i++)
        {
            wheel1Text[i].text = x.ToString();
            x++;
            if (x >= 10) x = 0;
        }
        x = input[1];
        for (int j = 0; j < 10; j++)
        {
            wheel2Text[j].text = x.ToString();
            x++;
            if (x >= 10) x = 0;
        }
    }

    public void SetJackpotNumber(int input)
    {
        // The jackpot number indexes the material array directly, so it must lie within
        // sphreMaterial.
        sphere.material = sphreMaterial[input];
        print(input + " input");
    }

    public void WheelStop()
    {
        audio.Stop();
        // Marks the spin as finished, ending the false state set in RotateWheels, before the
        // result and the win are shown.
        DoubleMainSCript.boolAnimover = true;
        print("boolAnimover= true");
        DoubleMainSCript.objDoubleMainSCript.ShowDoubleResult(false);
        DoubleMainSCript.objDoubleMainSCript.ShoWin();
        Debug.Log("WIn");
    }

}
