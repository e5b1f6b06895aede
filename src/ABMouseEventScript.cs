//-----------------------------------------------------------------
// This Class is attached to every bet button on the andar bahar gameplay table
//-------------------------------------------------------------------------------------
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A.b mouse event script.
/// </summary>
public class ABMouseEventScript : MonoBehaviour, IPointerClickHandler,
IPointerExitHandler, IDeselectHandler
{

    /// <summary>
    /// The current bet of this object.
    /// </summary>
    public int currentBet;
    /// <summary>
    /// The object to be instantiated when this bet object is clicked.
    /// </summary>
    public GameObject instance;
    public int value;
    public int type;
    /// <summary>
    /// The audio clip when bet button is clicked.
    /// </summary>
    public AudioClip m_clip;
    /// <summary>
    /// The winspeed.
    /// </summary>
    public float m_winspeed;
    /// <summary>
    /// The loose speed.
    /// </summary>
    public float m_looseSpeed;
    /// <summary>
    /// Every button overwrites this in Start, so it refers to whichever area started last.
    /// </summary>
    public static ABMouseEventScript ObjABMouseEventScript;
    /// <summary>
    /// The lower limit for this bet.
    /// </summary>
    public float lowerLimit;
    /// <summary>
    /// The upper limit for this bet.
    /// </summary>
    public float upperLimit;
    /// <summary>
    /// The bettxt.
    /// </summary>
    public Text bettxt;


    /// <summary>
    /// The cart.
    /// </summary>
    private ABCart cart = new ABCart();

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
        //grab all attributes from the game object attached at run time
        ObjABMouseEventScript = this;
        // The tag picks the area's type code (1 to 5) and its min/max pair. With any other tag,
        // the inspector values are kept.
        if (this.gameObject.tag == "AndarBahar")
        {
            type = 1;
            lowerLimit = Globals.AB_MinABValue;
            upperLimit = Globals.AB_MaxABValue;
        }
        else if (this.gameObject.tag == "Single")
        {
            type = 2;
            lowerLimit = Globals.AB_MinPCardValue;
            upperLimit = Globals.AB_MaxPCardValue;
        }
        else if (this.gameObject.tag == "ThirteenGroup")
        {
            type = 3;
            lowerLimit = Globals.AB_MinCardTypeValue;
            upperLimit = Globals.AB_MaxCardTypeValue;
        }
        else if (this.gameObject.tag == "TwentySixGroup")
        {
            type = 4;
            lowerLimit = Globals.AB_MinColorValue;
            upperLimit = Globals.AB_MaxColorValue;
        }
        else if (this.gameObject.tag == "SixGroup")
        {
            type = 5;
            lowerLimit = Globals.AB_MinSevenCardValue;
            upperLimit = Globals.AB_MaxSevenCardValue;

        }

        // For single cards, value is a zero-based rank: Ace 0, "2" to "10" give 1 to 9, Jack 10,
        // Queen 11, King 12. Any other non-numeric name makes Convert.ToInt32 throw.
        if (this.gameObject.tag == "Single")
        {
            switch (this.gameObject.name)
            {
                case "Ace":
                    value = 0;
                    break;
                case "Jack":
                    value = 10;
                    break;
                case "Queen":
                    value = 11;
                    break;
                case "King":
                    value = 12;
                    break;
                default:
                    value = Convert.ToInt32(this.gameObject.name) - 1;
                    break;
            }
        }

        // The cart keeps this name for the object's lifetime; only betamt changes, in
        // InstantiateOnTable.
        cart.cartObject = this.gameObject.name;
        // Every area starts with no chip drawn, whatever the inspector held.
        instance = null;
    }

    /// <summary>
    /// Raises the pointer exit event.
    /// </summary>
    /// <param name="EventData">Event data.</param>
    public void OnPointerExit(PointerEventData EventData)
    {
      
    }

    /// <summary>
    /// Raises the pointer click event.
    /// </summary>
    /// <param name="eventdata">Eventdata.</param>
    public void OnPointerClick(PointerEventData eventdata)
    {
        // handler to handle left click from mouse
        if (eventdata.button == PointerEventData.InputButton.Left)
        {
            // Clicks are ignored while interaction is off or the auto-spin loop is running.
            if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
            {
                return;
            }
            if (this.GetComponent<Button>().interactable)
            {
                if (!ABMainScript.deleteBetFlag)
                {
                    GetComponent<AudioSource>().PlayOneShot(m_clip);

                    if (ABMainScript.chipSelected > 0)
                    {
                        // The stake can be larger than the chip. With lower limit 100, no current
                        // bet and chip 10, the stake is 100.
                        int chip = CheckBetLimit();
                        // The balance is only compared here; Globals.UserMoney is not reduced.
                        if (Globals.UserMoney >= chip)
                        {
                            // Bets are placed only for UserType 0. Other types pass the checks
                            // with no effect and no message.
                            if (Globals.UserType == 0)
                                PlaceBets(lowerLimit, upperLimit, chip);
                        }
                        else
                        {
                            MessageBox.Show("Low Points");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select Chip");
                    }
                }
                else
                {
                    // Delete mode removes the area's whole stake. The undo entry records the full
                    // amount as one 'R' step.
                    ABCart tempCart = new ABCart();
                    tempCart.cartObject = this.gameObject.name;

                    tempCart.betamt = this.currentBet;
                    ABMainScript.undostack.Push(new Undo() { cartItem = tempCart, operation = 'R' });

                    // The total must be reduced before currentBet is zeroed, because the
                    // subtraction reads it.
                    Globals.TotalBet = Globals.TotalBet - this.currentBet;
                    this.currentBet = 0;
                    ABMainScript.CoinInstances.Remove(this.instance);

                    ABMainScript.mainScriptObj.RemoveFromCart(this.cart);
                    Destroy(this.instance);
                    this.instance = null;

                    // After the last bet is deleted, double-up is disabled (and hidden unless m_id
                    // is 2), last-bet is shown but not clickable, and the delete toggle is
                    // switched off.
                    if (Globals.TotalBet == 0)
                    {
                        if(FileReader.m_fileReader.m_id != 2)
                            ABMainScript.mainScriptObj.m_doubleUp.gameObject.SetActive(false);
                        ABMainScript.mainScriptObj.m_doubleUp.interactable = false;
                        ABMainScript.mainScriptObj.lastBetButton.gameObject.SetActive(true);
                        ABMainScript.mainScriptObj.lastBetButton.interactable = false;
                        ABMainScript.mainScriptObj.deleteBetToggle.isOn = false;
                    }
                }
            }
        }
        // handler to handle right click fron mouse
        else if (eventdata.button == PointerEventData.InputButton.Right)
        {
            if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
            {
                return;
            }
            // Right click removes one chip if the rest still meets the lower limit. Otherwise it
            // removes the whole stake. With limit 100, stake 150 and chip 100, temp is 50, so all
            // 150 go.
            int temp = this.currentBet - ABMainScript.ChipSelected;
            if (temp >= lowerLimit)
            {
                if (this.gameObject.GetComponent<Button>().interactable && !ABMainScript.deleteBetFlag && this.currentBet > 0)
                {
                    GetComponent<AudioSource>().PlayOneShot(m_clip);
                    MinusBet(ABMainScript.ChipSelected);
                }
            }
            else if (temp <= lowerLimit)
            {
                if (this.currentBet <= 0)
                    return;
                MinusBet(currentBet);
            }
        }
    }

    /// <summary>
    /// Raises the deselect event.
    /// </summary>
    /// <param name="data">Data.</param>
    public void OnDeselect(BaseEventData data)
    {
        // Only warns when focus leaves; a stake below the minimum stays on the table.
        if (this.currentBet != 0 && this.currentBet < lowerLimit)
        {
            MessageBox.Show("Lower Limit is " + lowerLimit);
        }
    }

    /// <summary>
    /// Check the change in the amount the user is betting for this round.
    /// If he has already betted it should add this amount to his current bet in this round, for this option.
    /// </summary>
    /// <returns>The bet limit.</returns>
    private int CheckBetLimit()
    {
        // With lower limit 100, stake 0 and chip 10, the sum is 10, so the limit itself (100) is
        // returned.
        if (this.currentBet + ABMainScript.ChipSelected < lowerLimit)
        {
            MessageBox.Show("Lower Limit is " + lowerLimit);
            return (int)lowerLimit;
        }
        else
        {
            return ABMainScript.ChipSelected;
        }
    }

    /// <summary>
    /// Places the bets.
    /// </summary>
    /// <param name="lowerLimit">Lower limit.</param>
    /// <param name="upperLimit">Upper limit.</param>
    /// <param name="chip">Chip.</param>
    private void PlaceBets(float lowerLimit, float upperLimit, int chip)
    {
        // dr_type decides two things: an 'F' anywhere turns on the closing cut-off, and its first
        // character decides how the spin button is enabled.
        string m_DrInfo = Encoding.UTF8.GetString(Globals.GameList[Globals.CurrentGameNumber].dr_type);
        if (m_DrInfo.Contains("F"))
        {
            // Bets are refused once under five seconds remain, from 0:04 down.
            if ((Globals.timeRemaining.Seconds < 5) && (Globals.timeRemaining.Minutes == 0))
            {
                MessageBox.Show("No more Btes are Allowed");
                return;
            }
        }
        // if the total amount the user has bet in the current round, 
        // plus the new chip he has selected is better than the upper limit of the coins
        // he cannot put that much money on the same value.
        if (this.currentBet + ABMainScript.ChipSelected <= upperLimit)
        {
            // chip is either the selected chip or the lower limit raised by CheckBetLimit.
            this.currentBet = this.currentBet + chip;
            // store it in the globals for the user's total bets for the current game
            Globals.TotalBet += chip;
          
            // store the bet in the bet list for the local user. This will help us undo it. and all.
            ABCart tempCart = new ABCart();
            tempCart.cartObject = this.gameObject.name;
            tempCart.betamt = chip;
           
            // The undo entry holds only this step's amount, not the new total.
            ABMainScript.undostack.Push(new Undo() { cartItem = tempCart, operation = 'A' });
            ABMainScript.mainScriptObj.undoButton.interactable = true;
            // Add this bet on the gameplay table.
            InstantiateOnTable();

            //Depends on their game define the spin flag
            if (m_DrInfo[0] == 'F')
            {
                // For 'F' games, any bet enables spin. For 'O' games, spin is enabled only while
                // the auto-spin window is hidden.
                ABMainScript.mainScriptObj.spinButton.interactable = true;
            }
            else if(m_DrInfo[0]=='O' && AutoSpinControler.thisObj != null)
            {
                if(!AutoSpinControler.thisObj.window.activeSelf)
                ABMainScript.mainScriptObj.spinButton.interactable = true;
            }

            ABMainScript.mainScriptObj.clearButton.interactable = true;
            ABMainScript.mainScriptObj.deleteBetToggle.interactable = true;

        }
        else
        {
            MessageBox.Show(" Your Upper Limit is  " + upperLimit);
        }
    }

    /// <summary>
    /// Getgameobjectto be instatiated.
    /// </summary>
    /// <returns>The getgameobjectto be instatiated.</returns>
    public GameObject getgameobjectTobeInstatiated()
    {
        // Picks the largest denomination that divides the stake; the indices 0 to 9 follow the
        // order 1, 10, 50 ... 100000. 2000 gives 5, 1500 gives 4, 75 gives 0. Any positive stake
        // matches the last test, so null means a stake of zero or less.
        if (currentBet > 0)
        {
            if (currentBet % 100000 == 0)
            {
                return ABMainScript.chipsPrefab[9];
            }
            if (currentBet % 25000 == 0)
            {
                return ABMainScript.chipsPrefab[8];
            }
            else if (currentBet % 10000 == 0)
            {
                return ABMainScript.chipsPrefab[7];
            }
            else if (currentBet % 5000 == 0)
            {
                return ABMainScript.chipsPrefab[6];
            }
            else if (currentBet % 1000 == 0)
            {
                return ABMainScript.chipsPrefab[5];
            }
            else if (currentBet % 500 == 0)
            {
                return ABMainScript.chipsPrefab[4];
            }
            else if (currentBet % 100 == 0)
            {
                return ABMainScript.chipsPrefab[3];
            }
            else if (currentBet % 50 == 0)
            {
                return ABMainScript.chipsPrefab[2];
            }
            else if (currentBet % 10 == 0)
            {
                return ABMainScript.chipsPrefab[1];
            }
            else if (currentBet % 1 == 0)
            {
                return ABMainScript.chipsPrefab[0];
            }
        }

        return null;

    }

    /// <summary>
    /// Instatiate the specified toBeInstanciated.
    /// </summary>
    /// <param name="toBeInstanciated">To be instanciated.</param>
    public GameObject Instantiation(GameObject toBeInstanciated)
    {
        // An existing chip is returned unchanged, so an area never holds more than one chip
        // object.
        if (instance != null)
        {
            return instance;
        }
        if (toBeInstanciated != null)
        {
            GameObject temp;
            temp = (GameObject)Instantiate(toBeInstanciated, this.gameObject.transform.position, Quaternion.identity);
            // Scales evenly against a 1600-pixel-wide reference, using the prefab's y scale for
            // both axes. On an 800-wide screen, scale 1 becomes 0.5.
            temp.GetComponent<RectTransform>().localScale = new Vector2((Screen.width / 1600f) * temp.GetComponent<RectTransform>().localScale.y, (Screen.width / 1600f) * temp.GetComponent<RectTransform>().localScale.y);
            return temp;
        }
        return null;
    }

    /// <summary>
    /// Instantiates the on table. Adds or subtracts a chip from the table, depending on what chip the user has right clicked or left clicked.
    /// </summary>
    /// <returns>The on table.</returns>
    public ABCart InstantiateOnTable()
    {
        GameObject toBeInstanciated = getgameobjectTobeInstatiated();

        // if no chip is on the table for this value, add the chip.
        if (toBeInstanciated == null)
        {
            // A zero stake returns here, leaving any drawn chip in place; MinusBet destroys it
            // afterwards.
            return null;
        }
        if (instance == null)
        {
            instance = Instantiation(toBeInstanciated);

            // make this chip as the child of the button
            instance.transform.SetParent(this.gameObject.transform);
            ABMainScript.CoinInstances.Add(instance);
        }
        else  // if the chip has already been added for that particular region, simply replace that chip image
        {
            // Only the sprite changes, so the chip keeps its position and parent.
            instance.transform.Find("ChipImage").GetComponent<Image>().sprite = toBeInstanciated.transform.Find("ChipImage").GetComponent<Image>().sprite;
        }
        // The same cart object is passed to AddToCart on every change, carrying the running total.
        cart.betamt = this.currentBet;
        instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(this.currentBet);
        if (FileReader.m_fileReader.m_id == 2)
        {
            // For m_id 2 the stake is also written to the area's "BetText" child.
            transform.Find("BetText").gameObject.GetComponent<Text>().text = Globals.GetCoinAmount(this.currentBet);
        }
        //check if cart item is present if yes then add the bet amount to the cart item

        ABMainScript.mainScriptObj.AddToCart(cart);
        return cart;
    }

    /// <summary>
    /// Looses the instiate.
    /// Used to show animation in user table,if he has lost some money.
    /// </summary>
    public void LooseInstiate()
    {
        // Queues the area's chip with its loss speed in Globals.m_looseObj.
        Globals.LooseObjs tempLoose;
        tempLoose.m_sped = m_looseSpeed;
        tempLoose.LooseObj = instance;
        Globals.m_looseObj.Add(tempLoose);
    }

    /// <summary>
    /// Wins the instiate.
    /// Used to show animation if the user has won this round on this section of the table.
    /// </summary>
    public void WinInstiate()
    {
        // Unity's object-to-bool test, false for both null and destroyed objects.
        if (instance == true)
		{
			// The chip's first child is the win marker, switched on before the chip is queued.
			Image img=instance.transform.GetChild(0).GetComponent<Image> ();
			img.gameObject.SetActive (true);
			Globals.WinObjs tempwin ;
            tempwin.m_sped = m_winspeed;
            tempwin.WinObj = instance;
            Globals.m_winObj.Add(tempwin);
            
        }
        else
        {
            // If the area won with no chip drawn, a chip is made from the stake. With stake 0 it
            // stays null and nothing is queued.
            instance = Instantiation(getgameobjectTobeInstatiated());

            if (instance != null)
            {
                // make this chip as the child of the button
                instance.transform.SetParent(this.gameObject.transform);
                instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(this.currentBet);
                ABMainScript.CoinInstances.Add(instance);

                Image img = instance.transform.GetChild(0).GetComponent<Image>();
                img.gameObject.SetActive(true);
                Globals.WinObjs tempwin;
                tempwin.m_sped = m_winspeed;
                tempwin.WinObj = instance;
                Globals.m_winObj.Add(tempwin);
            }
        }
    }

    /// <summary>
    /// Minuses from the bet here. Equivalent to right click.
    /// </summary>
    /// <param name="bet">integer number.</param>
    private void MinusBet(int bet)
    {
        // A request larger than the stake changes nothing and pushes no undo entry.
        if (this.currentBet >= bet)
        {
            ABCart tempCart = new ABCart();
            tempCart.cartObject = this.gameObject.name;

            tempCart.betamt = bet;
            ABMainScript.undostack.Push(new Undo() { cartItem = tempCart, operation = 'R' });
            Globals.TotalBet = Globals.TotalBet - bet;
            this.currentBet = this.currentBet - bet;
            // Redraws first; if the stake fell to zero, the chip is destroyed just below.
            InstantiateOnTable();
            if (this.currentBet == 0)
            {
                ABMainScript.CoinInstances.Remove(this.instance);

                ABMainScript.mainScriptObj.RemoveFromCart(this.cart);
                Destroy(this.instance);
                this.instance = null;
            }

            // Once no bets remain, spin, clear and delete are disabled.
            if (Globals.TotalBet == 0)
            {
                ABMainScript.mainScriptObj.spinButton.interactable = false;
                ABMainScript.mainScriptObj.clearButton.interactable = false;
                ABMainScript.mainScriptObj.deleteBetToggle.interactable = false;
            }
        }
    }

    /// <summary>
    /// Removes the bet. equivalent to undo
    /// </summary>
    public void RemoveBet()
    {
        // Unlike delete mode, this pushes no undo entry.
        if (this.currentBet > 0)
        {
            Globals.TotalBet = Globals.TotalBet - this.currentBet;
            this.currentBet = 0;
            ABMainScript.CoinInstances.Remove(this.instance);

            ABMainScript.mainScriptObj.RemoveFromCart(this.cart);
            Destroy(this.instance);
            this.instance = null;
            if (Globals.TotalBet == 0)
            {
                ABMainScript.mainScriptObj.spinButton.interactable = false;
                ABMainScript.mainScriptObj.clearButton.interactable = false;
                ABMainScript.mainScriptObj.deleteBetToggle.interactable = false;
            }
        }
    }
}
