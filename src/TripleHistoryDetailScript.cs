/*
 * Builds a popup that lists the tickets of one past transaction. It places the popup under "Canvas
 * History" and sets the header by game index and win flag. It then finds the history entry whose
 * trans_id matches and decodes the result's digits. Each ticket row is checked against the last
 * one, two or three result digits and added with its bet and bet times pay. In win mode only
 * matching rows are listed; otherwise all rows are listed and matches are marked red.
 */
using UnityEngine;
using UnityEngine.UI;

public class TripleHistoryDetailScript : MonoBehaviour {

	public int TransactionID;
	public bool boolWinTrans;

	public GameObject objHistoryPopUp;
	public GameObject objHistoryPopUpElement;
	/// <summary>
	/// Set when a row matches the result, and reset after each row so that only one match counts
	/// per row.
	/// </summary>
	bool numberExists =false;
	
	
	//OPEN HISTORY PANEL TO SHOW HISTORY FOR EACH TRANSACTION
	public void OpenHistoryDetails(){
		float pay = 0;
		numberExists = false;
		GameObject objClone5 = Instantiate(objHistoryPopUp) as GameObject;
		// Passing false keeps the clone's local layout instead of its world position.
		objClone5.transform.SetParent (GameObject.Find ("Canvas History").transform,false);

		if (Globals.m_gameIndex == 1 || Globals.m_gameIndex == 3) {
			objClone5.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = (boolWinTrans) ? "WIN POINTS" : "BET POINTS";
		}else{
			objClone5.transform.GetChild(0).transform.GetChild(3).GetChild(0).GetComponent<Text>().text = (boolWinTrans) ? "TOTAL WIN" : "TOTAL BET";
		}
        
		objClone5.transform.GetChild (0).transform.GetChild (3).GetChild(1).GetComponent<Text>().text = TransactionID.ToString ();
        	
        
		string tkString;
		int temp2 = 1;
        
		for (int i = 0; i < Globals.listHistory.Count; i++)
		{
			int[] ballNumber = new int[4];
			
			// Takes the result's first three characters, left-padded to 3. For example, "472"
			// gives [1]=472, [2]=72 and [3]=2. This parse runs for every entry before the ID test,
			// so Convert.ToInt32 throws a FormatException on any entry whose leading characters
			// are not digits.
			ballNumber[0] = System.Convert.ToInt32(Globals.listHistory[i].result.PadLeft(3, '0').Substring(0,3));
			ballNumber[1] = ballNumber[0]%1000;
			ballNumber[2] = ballNumber[0]%100;
			ballNumber[3] = ballNumber[0]%10;
            
			if (System.Convert.ToInt32(Globals.listHistory[i].trans_id) == TransactionID) // TRANSACTION ID FOUND WHOSE HISTORY IS TO BE DISPLAYED
			{
				if (Globals.GameList[Globals.CurrentGameNumber].lt_type[0] == 80)
				{
					// For type 80 the multiplier is the result's sixth character, so the result
					// must be at least 6 characters long; otherwise the multiplier stays 1.
					temp2 = System.Convert.ToInt32(Globals.listHistory[i].result.Substring(5, 1));
				}
				int j = 0;
				// Rows run until a tupple value of 0, so the array must hold a 0 after the last
				// row or the indexing runs past its end.
				while (Globals.listHistory[i].tupple[j] != 0)
				{
					tkString = string.Empty;
					for (int k = 0; k < Globals.listHistory[i].nballs.GetLength(1); k++)
					{
						if (!numberExists)
						{
							// Kind 1 compares a cell to the last digit, kind 2 to the last two and
							// kind 3 to the last three. With result 472, a double cell of 72 sets
							// pay to TDoublePay times the multiplier, and later cells in the row
							// are not checked.
							switch (Globals.listHistory[i].tupple[j])
							{
							case 1:
								if(Globals.listHistory[i].nballs[j, k] == ballNumber[3]){
									pay =Globals.TSinglePay * temp2;
									numberExists = true;
								}
								break;
							case 2:
								if(Globals.listHistory[i].nballs[j, k] == ballNumber[2]){
									pay = Globals.TDoublePay * temp2;
									numberExists = true;
								}
								break;
							case 3:
								if(Globals.listHistory[i].nballs[j, k] == ballNumber[1]){
									pay = Globals.TTriplePay * temp2;
									numberExists = true;
								}
								break;
							}
                        }
                        

                        // Cells holding -1 are left out of the ticket text.
                        if (Globals.listHistory[i].nballs[j, k] != -1)
                        {
                            tkString = tkString + Globals.listHistory[i].nballs[j, k];
                        }
					}
					// Pads the ticket to its width: triple 5 becomes "005" and 45 becomes "045";
					// double 7 becomes "07".
					if (Globals.listHistory[i].tupple[j] == 3)
					{
						if (System.Convert.ToInt32(tkString) < 10)
						{
							tkString = "00" + tkString;
						}
						else if (System.Convert.ToInt32(tkString) < 100)
						{
							tkString = "0" + tkString;
						}

					}
					else if (Globals.listHistory[i].tupple[j] == 2)
					{
						if (System.Convert.ToInt32(tkString) < 10)
						{
							tkString = "0" + tkString;
						}
					}

					if(boolWinTrans){
						if(numberExists){
							GameObject objClone = Instantiate (objHistoryPopUpElement) as GameObject;
							objClone.transform.SetParent (objClone5.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).transform,false);
							
							objClone.transform.GetChild (0).GetComponentInChildren<Text> ().text = tkString;
							// Shows "bet : bet*pay"; pay is still 0 for rows that did not match.
							objClone.transform.GetChild (1).GetComponentInChildren<Text> ().text = Globals.listHistory[i].nbet[j].ToString () + " : " + Globals.listHistory[i].nbet[j] * pay;
							objClone.GetComponent<Image> ().color = Color.red;
						}
					}else{
						GameObject objClone = Instantiate (objHistoryPopUpElement) as GameObject;
						objClone.transform.SetParent (objClone5.transform.GetChild (0).transform.GetChild (1).transform.GetChild (0).transform,false);
						
						objClone.transform.GetChild (0).GetComponentInChildren<Text> ().text = tkString;
						objClone.transform.GetChild (1).GetComponentInChildren<Text> ().text = Globals.listHistory[i].nbet[j].ToString () + " : " + Globals.listHistory[i].nbet[j] * pay;
						if(numberExists){
							objClone.GetComponent<Image> ().color = Color.red;
						}
					}
					numberExists = false;
					pay = 0; 
					
					j++;
				}
				// Stops after the first entry with a matching ID.
				break;
			}
		}
	}

}
