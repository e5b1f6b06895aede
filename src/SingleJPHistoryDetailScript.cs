/*
 * Opens a popup listing the bets of one transaction. It instantiates the detail prefab under
 * CanvasHistory and heads it "TOTAL WIN" or "TOTAL BET" with TransactionID. Then, for each history
 * record whose trans_id equals TransactionID, it adds one row per tuple with the series string and
 * "bet : payout". A row wins when its first character equals the first character of the record's
 * result; winning rows are coloured red, and in total-win mode every other row is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SingleJPHistoryDetailScript : MonoBehaviour {
	public int TransactionID;

	public GameObject m_historyDetail;

	public GameObject m_historyDetailElement;
	bool numberExists = false;
	public bool m_totalWinOpen = false;

	public void OpenHistoryDetails()
	{
		GameObject tmp = Instantiate(m_historyDetail);
		tmp.transform.SetParent(GameObject.Find("CanvasHistory").transform, false);

		numberExists = false;
		if (m_totalWinOpen)
		{
			tmp.transform.GetChild(0).transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "TOTAL WIN";
			tmp.transform.GetChild(0).transform.GetChild(0).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();

		}
		else
		{
			tmp.transform.GetChild(0).transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "TOTAL BET";
			tmp.transform.GetChild(0).transform.GetChild(0).GetChild(1).GetComponent<Text>().text = TransactionID.ToString();

		}
		int multiflier = 1;
		for (int m = 0; m < Globals.listHistory.Count; m++)
		{
			string resultNumber = (Globals.listHistory[m].result).ToString();

			if ( Convert.ToInt32(Globals.listHistory[m].trans_id) == TransactionID)
			{
				// For this game type the multiplier is the fourth character of result, so result
				// needs at least four characters with a digit there; otherwise it stays 1.
				if (Globals.GameList[Globals.CurrentGameNumber].lt_type[0] == 79)
				{
					multiflier = Convert.ToInt32(Globals.listHistory[m].result.Substring(3, 1));
				}
				for (int i = 0; i < Globals.listHistory [m].nooftupple; i++) {
					float mulVal = 0.0f;
					GameObject temporaryObject = Instantiate(m_historyDetailElement);
					temporaryObject.transform.SetParent(tmp.transform.GetChild(0).transform.GetChild(2).transform.GetChild(0), false);
					string tmpNumberString = string.Empty;


					tmpNumberString = Globals.listHistory [m].series [i];

					if (tmpNumberString[0] == resultNumber[0])
					{
						numberExists = true;
						// Payout is nbet × SinglePay × multiplier, and 0 for rows that didn't win;
						// e.g. bet 10, SinglePay 9, multiplier 2 shows "10 : 180".
						mulVal = Globals.SinglePay * multiflier;

					}

					temporaryObject.transform.GetChild(0).GetComponentInChildren<Text>().text = tmpNumberString.ToString();
					temporaryObject.transform.GetChild(1).GetComponentInChildren<Text>().text = Globals.listHistory [m].nbet [i].ToString () + " : " + (Globals.listHistory [m].nbet [i] * mulVal).ToString ();

					if (numberExists)
					{
						numberExists = false;
						temporaryObject.transform.GetComponent<Image>().color = Color.red;
					}
					else if (m_totalWinOpen)
					{
						Destroy(temporaryObject);
					}
				}

			}

		}
	}
}
