using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Controls bet on single numbers
public class STBetButtons : MonoBehaviour, IPointerDownHandler, IPointerExitHandler {
    // static reference to each bet button script, indexed by button number e.g STBetButtons.m_singleBUtScript[4].GUIUpdate();
    public static STBetButtons[] m_singleBUtScript = new STBetButtons[10];
    /// <summary>
    /// Parsed from the object's name and used as an index into the static array of 10, so names
    /// must be 0 to 9.
    /// </summary>
    public int currentButton;
	public Transform ButtonImageTransform;
	public Transform m_win;
	public Button clearButton;
	public InputField inputField;
	public Image m_singleTimerimg;
	public Text ButtonValue;

	void Start()
	{
		// Clear buttons and typed input exist only on desktop; on mobile these fields stay as
		// assigned.
		if (!Globals.isMobile)
		{
			if (this.transform.Find("ButtonImage/ClearButton") != null)
			{
				clearButton = this.transform.Find("ButtonImage/ClearButton").GetComponent<Button>();
			}
			
			if (this.transform.Find("InputFieldSingle") != null)
			{
				inputField = this.transform.Find("InputFieldSingle").GetComponent<InputField>();
			}
			
			if (clearButton != null)
			{
				clearButton.onClick.AddListener(()=> ClearBet());
			}
			
			if (inputField != null)
			{
				inputField.onEndEdit.AddListener (delegate {
					GetInput(inputField);
				});
            }
		}
		
		if (this.transform.Find("ButtonImage") != null) 
		{
			ButtonImageTransform = this.transform.Find("ButtonImage");
		}
		
		currentButton = int.Parse(this.gameObject.name);
		// Registers this button by number so others can reach it through the static array.
		m_singleBUtScript[currentButton] = this;
	}
	#region UI TRIGGERED METHODS
	public void OnPointerExit(PointerEventData eventdata)
	{
		GetComponent<Button>().OnDeselect(eventdata);
	}
	
	//Called when pointer (mouse) is clicked. 
	public void OnPointerDown (PointerEventData eventData)
	{
		if (eventData.button == PointerEventData.InputButton.Left)//Check if the Leftt button is Select
		{
			// Bets are locked while the round is closed or auto spin is running.
			if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop==true)//checking user has place Bet or not
			{
				MessageBox.Show("No More Bets Allowed");
				return;
			}
			else
			{
				//Check if Delete Button is on then delete his/her own all place Bet only tertiary tuples have seperate delete mechanism but function is same 
				if (STMainScript.mainScript.m_removeToggle.isOn)
				{
					ClearBet();
					return;
				}
				else
				{
					// The button check is always true here; only the chip value matters.
					if (STMainScript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Left)//checking Chip is selectd or not
					{
						Globals.Server_Error = "Please select a chip";
						MessageBox.Show(Globals.Server_Error);
						return;

					} else
					{
						if (eventData.button == PointerEventData.InputButton.Left)
						{
							//Bet Check with Lower Limit and update Lower Limit if lower Limit is grater then selected chip value at that point of time
							int ChipValue= CheckBetLimit();
							//check if Palyer has enough balence or not on near to place his Bet
							if (STMainScript.Balance-Globals.TotalBet >= ChipValue)
							{
								//Check if upper Limit is okay or not
								if(STMainScript.singleBet[currentButton]+STMainScript.chipSelected > Globals.SingleUpperLimitValue)
								{
									Globals.Server_Error = "You Reached to "+Globals.SingleUpperLimitValue;
									MessageBox.Show(Globals.Server_Error);
								}
								else
								{
									//chek if BetCount(No of places users has place Bet >= betCountLimit
									if (STMainScript.singleBet[currentButton] == 0)
									{
										//--------------update Bet count if this place Bet is not accure any colour as debate came on 08may18---------//
										if (Globals.betCount == Globals.betCountLimit)
										{
											Globals.Server_Error = "Bet Limit reached";
											MessageBox.Show(Globals.Server_Error);
											return;
										}
										Globals.betCount++;
									}
									// playing sound after all the criteria return true
									GetComponent<AudioSource>().PlayOneShot(STMainScript.mainScript.m_clip);
									//saving data for Undo button it will not used in Single Bet but it is there for making code saving running for both(Single Bet and TertiaryTuble)
									STMainScript.singleBet[currentButton] += ChipValue;
									//Addup Bet value on single number  also TertiaryTuble
									STMainScript.TotalBet += ChipValue;
									// The undo entry records the amount actually added, so undo
									// reverses the same value.
									STMainScript.AddToTripleUndo(new string[1] { tag }, new int[1] { currentButton }, new int[1] { ChipValue });
								}
							}
							else
							{
								Globals.Server_Error = "No enough balance";
								MessageBox.Show(Globals.Server_Error);
							}
						}
						//This InputButtion(mouse) if Both the above are not true
						else
						{
							//Return message and return if  --------------update Bet count if this place Bet is not accure any colour as debate came on 08may18---------//
							if (STMainScript.singleBet[currentButton] == 0 && Globals.betCount == Globals.betCountLimit)
							{
								Globals.Server_Error = "Bet Limit reached";
								MessageBox.Show(Globals.Server_Error);
								return;
							}
							//deactivating inputket game object due to have overlap input field when clcik for Add/delite in tertiarytuble so if Add is clicked then remove delite inputfield
							if (STMainScript.previousGameObject != null)
							{
								STMainScript.previousGameObject.SetActive(false);
							}
						}
					}
				}
			} 
		}
		else if (eventData.button == PointerEventData.InputButton.Right)//on the RightMouseClick
		{
			if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop==true)//checking user has place Bet or not
			{
				MessageBox.Show("No More Bets Allowed");
				return;
			}
			else
			{
				//Check if Delete Button is on then delete his/her own all place Bet only tertiary tuples have seperate delete mechanism but function is same 
				if (STMainScript.mainScript.m_removeToggle.isOn)
				{
					ClearBet();
					return;
				}
				else
				{
					if (STMainScript.chipSelected == 0 && eventData.button == PointerEventData.InputButton.Right)//checking Chip is selectd or not
					{
						Globals.Server_Error = "Please select a chip";
						MessageBox.Show(Globals.Server_Error);
						return;
					}
					else
					{
						// Nothing happens at zero, and MinusBet also refuses to go below zero.
						if(STMainScript.singleBet[currentButton] > 0)
						{
							// playing sound after all the criteria return true
							GetComponent<AudioSource>().PlayOneShot(STMainScript.mainScript.m_clip);
							MinusBet();
						}
					}
				}
			}
		}
		// Runs after every click, including blocked ones that did not return early.
		GuiUpdateSingleTimerTriple();
	}
    #endregion

    #region BET METHODS
    /// <summary>
    /// checks bet with the differences of lowerlimit and  added chip value this method update lowerlimit also update chips value so this method has both return value and bet value returning int any one of them is stored in player balance basis
    /// </summary>
    /// <returns></returns>
    private int CheckBetLimit()
	{
		if (STMainScript.singleBet [currentButton] + STMainScript.chipSelected < Globals.SingleLowerLimitValue)
		{
			MessageBox.Show ("Lower Limit is " + Globals.SingleLowerLimitValue);
			return (int)Globals.SingleLowerLimitValue;
		} else
		{
			return STMainScript.chipSelected;
		}
	}
	/// <summary>
	/// This method works minue bet
	/// </summary>
    void MinusBet()
    {
        // Removes a whole chip only; a remainder smaller than the chip stays. Example: stake 5,
        // chip 10 leaves 5.
        if (STMainScript.singleBet[currentButton] >= STMainScript.chipSelected)
        {
            STMainScript.AddToTripleUndo(new string[1] { tag }, new int[1] { currentButton }, new int[1] { -STMainScript.chipSelected });
            STMainScript.singleBet[currentButton] -= STMainScript.chipSelected;
            STMainScript.TotalBet -= STMainScript.chipSelected;
            if (STMainScript.singleBet[currentButton] == 0)
            {
                Globals.betCount--;
            }
		}
    }
	#endregion
	
	/// <summary>
	/// This function updates the UI
	/// </summary>
	/// Added for UI
	public void GUIUpdate()
	{
		// The chip image is shown only while there is a stake.
		ButtonImageTransform.gameObject.SetActive (STMainScript.singleBet [currentButton] == 0 ? false : true);
		if (!Globals.isMobile)
		{
			m_singleBUtScript[currentButton].m_win.gameObject.SetActive(false);
		}
		ButtonImageTransform.Find ("BetValue").GetComponent<Text> ().text = STMainScript.singleBet [currentButton].ToString ();
		if (Globals.isMobile && STMainScript.mainScript)
		{
			ButtonImageTransform.Find("Overlay").gameObject.SetActive(STMainScript.mainScript.m_removeToggle.isOn);
		} else if (!Globals.isMobile && STMainScript.mainScript)
		{
			ButtonImageTransform.Find("DelOverlay").gameObject.SetActive(STMainScript.mainScript.m_removeToggle.isOn);
		}
	}
	
	/// <summary>
	/// Gui diaplay for TERTIARY TUPLE
	/// </summary>
    public void GuiUpdateSingleTimerTriple()
    {
        if (m_singleTimerimg != null)
        {
            m_singleTimerimg.transform.GetChild(0).GetComponent<Text>().text = STMainScript.singleBet[currentButton].ToString();
        }
        if (ButtonValue != null)
        {
            ButtonValue.text = STMainScript.singleBet[currentButton].ToString();
        }
        // The isOn flag is read before the null check, so a null mainScript already fails there.
        if (STMainScript.mainScript.m_removeToggle.isOn && STMainScript.mainScript != null)
        {
            if (STMainScript.singleBet[currentButton] > 0)
            {
                transform.GetChild(1).gameObject.SetActive(STMainScript.mainScript.m_removeToggle.isOn);
            }
            else
            {
                transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        else
        {
            transform.GetChild(1).gameObject.SetActive(STMainScript.mainScript.m_removeToggle.isOn);
        }
    }

    public void ClearBet()
    {
		// If game is processing don't all the user to change values
		if (AutoSpinControler.thisObj.loop == true) { return; }
		// This method call will store your own action if your undo button is ready to use. if its not ready it will have both casecase one turning off undo Buttons
		STMainScript.AddToTripleUndo(new string[1] { tag }, new int[1] { currentButton }, new int[1] { -STMainScript.singleBet[currentButton] });
		// Decrements only when there was a stake on this number.
		if (STMainScript.singleBet[currentButton] > 0)
		{
			Globals.betCount--;
		}
		//Deducting value(Betting Value of the Pardicular button) from total bet so that we can play Stroll and Double while Runnnig the Wheel or even if singlebutton is Clered 
        STMainScript.TotalBet -= STMainScript.singleBet[currentButton];
		//cleared bet is set to zero
        STMainScript.singleBet[currentButton] = 0;
		transform.GetChild(1).gameObject.SetActive(false);
        //Check if DoubleUp button is True or not
        if (STMainScript.mainScript.m_doubleUpButton.interactable && STMainScript.TotalBet == 0)
        {
              STMainScript.mainScript.m_doubleUpButton.interactable = false;
            STMainScript.mainScript.m_doubleUpButton.gameObject.SetActive(false);
            STMainScript.mainScript.m_lastBetButton.gameObject.SetActive(true);
            STMainScript.mainScript.m_lastBetButton.interactable = true;
        }
		GuiUpdateSingleTimerTriple();
	}
	
	#region INPUT RELATED METHODS
	//InputFiled WORKS WITH(KIOSK) CODE for EnterButtion(Save the previus bet) Methon(getInput) is also defined and establish 
	/// <summary>
	/// This method would work like AddBetMethon(SingleBet) 
	/// </summary>
	/// <param name="myInput"></param>
	public void GetInput(InputField myInput)
	{
		if (myInput.text != string.Empty)
		{
			// Only an Enter keypress commits; leaving the field by focus loss discards the value.
			STMainScript.boolSubmitVal = (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) ? true : false;
			//value of Inputted value convert string to integer as it is number
			int NoOfChip;
			int.TryParse(myInput.text, out NoOfChip);
			//condition to fullfilled before place  bet
			if (NoOfChip > 0 && (STMainScript.Balance - Globals.TotalBet >= NoOfChip)  && STMainScript.boolSubmitVal==true)
			{
				//If this singleButton is Click for Frist time then this(if) condition will be true and same method is define below of this method "GUIUpdate" is also avliable             
                if(STMainScript.singleBet[currentButton] + NoOfChip> Globals.SingleUpperLimitValue)
                {
                    myInput.text = string.Empty;
                    myInput.gameObject.SetActive(false);
                    MessageBox.Show(Globals.Server_Error = "You Reached to " + Globals.SingleUpperLimitValue);
                    return;
                }
				if (STMainScript.singleBet[currentButton] == 0)
				{
					// A first bet on this number must respect the bet count limit.
					if (Globals.betCount == Globals.betCountLimit)
					{
						myInput.text = string.Empty;
						myInput.gameObject.SetActive(false);
						MessageBox.Show(Globals.Server_Error = "Bet Limit reached");
						return;
					}
					Globals.betCount++;
                }
				//Boolean True of this bool(boolSubmitVal) is not allow to place Bet again and again
				STMainScript.boolSubmitVal = false;
				//add chip value to Bat integers
				STMainScript.TotalBet += NoOfChip;
				//addup all the chipvalue of including new valye on single button not define that they are repeated before too
				STMainScript.singleBet[currentButton] +=NoOfChip;
				//This method call will store your own action if your undo button is ready to use. if its not ready it will have both casecase one turning off undo Buttons
				STMainScript.AddToTripleUndo(new string[1] { tag }, new int[1] { currentButton }, new int[1] { NoOfChip });
				//update the Gui
				GuiUpdateSingleTimerTriple();
			}
			myInput.text = string.Empty;
		}
		// The field is hidden after every submit attempt, whether or not a bet was placed.
		myInput.gameObject.SetActive(false);
	}
	#endregion
}
