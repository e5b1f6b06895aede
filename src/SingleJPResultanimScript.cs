/*
 * Brings the wheel in line with the latest draw. The last Globals.DrawResultList entry's slno
 * bytes are read as ASCII and parsed to an int. The wheel is redrawn only if that differs from the
 * current winning number, and resetAnimFlag is cleared either way.
 */
using UnityEngine;
using System.Text;

public class SingleJPResultanimScript : MonoBehaviour
{

    public static SingleJPResultanimScript objResultanimScript;

    void Start()
    {

        objResultanimScript = this;

    }

    public void SingleResultAnimEnd()
    {

        string str = Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno);

        if (SingleJPMainScript.GetWinningNumber() != System.Convert.ToInt32(str))
        {
            SingleJPMainScript.SetWinningNumber(System.Convert.ToInt32(str));
            SingleJPRotateWheelScript.objRatatewheescript.SetWheelNumbers(SingleJPMainScript.GetWinningNumber());
        }

        SingleJPRotateWheelScript.objRatatewheescript.resetAnimFlag = false;

    }

}
