/*
 * Parses the newest draw's ASCII slot number; when it differs from the stored winning number,
 * stores it and redraws the wheel digits, and in every case clears resetAnimFlag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System;

public class STResultanimScript : MonoBehaviour {

	void SingleResultAnimEnd()
	{
		string resultSl = Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno);
		if (STMainScript.GetWinningNumber() != Convert.ToInt32(resultSl))
		{
			STMainScript.SetWinningNumber(Convert.ToInt32(resultSl));
			STRotateWheelScript.objRatatewheescript.SetWheelNumbers(STMainScript.GetWinningNumber());
		}
		STRotateWheelScript.objRatatewheescript.resetAnimFlag = false;
	}
}
