/*
 * Turns one betting spot into a clickable target. A left click adds the selected chip within the
 * spot's minimum and maximum, or removes the whole bet in delete mode; a right click subtracts a
 * chip. Each change updates ThreeDiceMainScript.TotalBet and pushes an undo entry.
 * Instantiate(int) then creates, restyles or destroys the chip shown on the spot and keeps the
 * cart entry in step. The object's tag sets the bet type and limits at Start. CurrentWinInstance
 * and CurrentLooseInstance hand the chip to Globals lists along with a movement speed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ThreeDiceButtonMouseEvent : MonoBehaviour, IPointerClickHandler, IDeselectHandler
{
	/// <summary>
	/// The chip object shown on this spot, or null when the spot holds no bet.
	/// </summary>
	[HideInInspector]
	public GameObject instance = null;
	
	/// <summary>
	/// The amount currently bet on this spot.
	/// </summary>
	public int currentBet;
	int i;
	public float lowerLimit;
	public float upperLimit;
	public int value;
	public int type;
    public AudioClip m_clip;
	/// <summary>
	/// Holds this spot's name and amount and is passed to AddToCart and RemoveFromCart.
	/// </summary>
	TDMyCart cart;

    public GameObject mainGameObject;
	// Use this for initialization
    void Start()
    {
        // The tags map to types 1 to 7. An unmatched tag leaves type and the limits at their
        // inspector values.
        if (gameObject.tag == "ParTrio")
        {
            type = 1;
            lowerLimit = Globals.TD_MinParTrioValue;
            upperLimit = Globals.TD_MaxParTrioValue;
        }
        else if (gameObject.tag == "AnyTrio")
        {
            type = 2;
            lowerLimit = Globals.TD_MinAnyTrioValue;
            upperLimit = Globals.TD_MaxAnyTrioValue;
        }
        else if (gameObject.tag == "SMEO")
        {
            type = 3;
            lowerLimit = Globals.TD_MinSMEOValue;
            upperLimit = Globals.TD_MaxSMEOValue;
        }
        else if (gameObject.tag == "ParDouble")
        {
            type = 4;
            lowerLimit = Globals.TD_MinParDoubleValue;
            upperLimit = Globals.TD_MaxParDoubleValue;
        }

        else if (gameObject.tag == "AnyDouble")
        {
            type = 5;
            lowerLimit = Globals.TD_MinAnyDoubleValue;
            upperLimit = Globals.TD_MaxAnyDoubleValue;
        }
        else if (gameObject.tag == "AnyOne")
        {
            type = 6;
            lowerLimit = Globals.TD_MinAnyOneValue;
            upperLimit = Globals.TD_MaxAnyOneValue;
        }
        else if (gameObject.tag == "Total")
        {
            type = 7;
            lowerLimit = Globals.TD_MinTotalValue;
            upperLimit = Globals.TD_MaxTotalValue;
        }
        // The cart, undo and chip-removal entries all identify this spot by its object name.
        cart.myBet = gameObject.name;
        mainGameObject = GameObject.Find("Canvas");
    }
    private float m_winspeed = 400f;
    private float m_looseSpeed = 400f;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // The countdown clears boolInteractable during its lock-out, and a running auto-spin
            // loop also blocks manual changes.
            if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
            { return; }

            if (GetComponent<Button>().interactable)
            {
                if (!ThreeDiceMainScript.DeleteBetFlag)
                {
                    GetComponent<AudioSource>().PlayOneShot(m_clip);

                    if (ThreeDiceMainScript.ChipSelected > 0)
                    {
                        // Example: with a minimum of 50, an empty spot and a 10 chip, 0 + 10 is
                        // below 50, so 50 is returned after a message; the balance must then cover
                        // 50.
                        int chipValue = CheckBetLimit();
                        if (ThreeDiceMainScript.Balance >= chipValue)
                        {
                            PlaceBets(lowerLimit, upperLimit, chipValue);
                        }
                        else
                        {
                            MessageBox.Show("Low Points");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Please select a Chip");
                    }
                }
                else
                {
                    if (currentBet > 0)
                    {
                        // The undo entry is pushed before RemoveBet sets currentBet to zero, so it
                        // records the full amount.
                        ThreeDiceMainScript.undoStack.Push(new TDUndo {cartItem = new TDMyCart {myBet = gameObject.name, myQuantity = currentBet}, operation = 'R'});
                        RemoveBet();
                    }
                }
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            if (!Globals.boolInteractable || AutoSpinControler.thisObj.loop)
            { return; }

            // Example: a bet of 60 with a 10 chip and a minimum of 50 leaves 50 and subtracts the
            // chip. With a 20 chip it would leave 40, so the whole 60 is removed instead.
            int remainingbet = currentBet - ThreeDiceMainScript.ChipSelected;
            if (remainingbet >= lowerLimit)
            {
                if (GetComponent<Button>().interactable)
                {
                    if (!ThreeDiceMainScript.DeleteBetFlag)
                    {
                        GetComponent<AudioSource>().PlayOneShot(m_clip);
                        MinusBet(ThreeDiceMainScript.ChipSelected); 
                    }
                }
            }
            else if (remainingbet <= lowerLimit)
            {
                if (currentBet <= 0)
                {
                    return;
                }
                // This whole-bet removal skips the interactable check, the delete-mode check and
                // the sound.
                MinusBet(currentBet);
            }
        }
    }

    public void OnDeselect(BaseEventData data)
    {
        // Leaving a spot whose nonzero bet is below the minimum only warns the user; the bet is
        // kept.
        if (currentBet != 0 && (currentBet < lowerLimit))
        {
            MessageBox.Show("Lower Limit is " + lowerLimit);
        }
    }

    int CheckBetLimit()
    {
        if ((currentBet + ThreeDiceMainScript.ChipSelected) < (int)lowerLimit)
        {
            MessageBox.Show("Lower Limit is " + lowerLimit);
            return (int)lowerLimit;
        }
        else
            return ThreeDiceMainScript.ChipSelected;
    }
    void PlaceBets(float lowerLimit, float upperLimit, int chip)
    {
        // The upper check allows equality. Example: a limit of 1000, a bet of 990 and a 10 chip
        // gives exactly 1000, which is accepted.
        if (currentBet + ThreeDiceMainScript.ChipSelected <= upperLimit)
        {
            if (ThreeDiceMainScript.ChipSelected > 0)
            {
                ThreeDiceMainScript.TotalBet = ThreeDiceMainScript.TotalBet + chip;
                currentBet = currentBet + chip;
                // An 'A' undo entry records the amount just added, and the undo button is enabled.
                ThreeDiceMainScript.undoStack.Push(new TDUndo {cartItem = new TDMyCart {myBet = gameObject.name, myQuantity = chip}, operation = 'A'});
                ThreeDiceMainScript.mainScript.undoButton.interactable = true;              
                Instantiate(currentBet);
            }

        }
        else
        {
            MessageBox.Show(" Your upper Limit is " + upperLimit);
        }
    }    

    /// <summary>
    /// Picks the largest chip denomination that divides currentBet evenly. Example: 1500 matches
    /// 500, giving chips[4], and 750 matches 50, giving chips[2]. Any positive amount at least
    /// matches chips[0], and only an amount of zero or less returns null.
    /// </summary>
    public GameObject getGameObjectToBeInstantiate(int bet)
    {
        if (currentBet > 0)
        {
            if (currentBet % 100000 == 0)
            { return ThreeDiceMainScript.chips[9]; }
            else if (currentBet % 25000 == 0)
            { return ThreeDiceMainScript.chips[8]; }
            else if (currentBet % 10000 == 0)
            { return ThreeDiceMainScript.chips[7]; }
            else if (currentBet % 5000 == 0)
            { return ThreeDiceMainScript.chips[6]; }
            else if (currentBet % 1000 == 0)
            { return ThreeDiceMainScript.chips[5]; }
            else if (currentBet % 500 == 0)
            { return ThreeDiceMainScript.chips[4]; }
            else if (currentBet % 100 == 0)
            { return ThreeDiceMainScript.chips[3]; }
            else if (currentBet % 50 == 0)
            { return ThreeDiceMainScript.chips[2]; }
            else if (currentBet % 10 == 0)
            { return ThreeDiceMainScript.chips[1]; }
            else if (currentBet % 1 == 0)
            { return ThreeDiceMainScript.chips[0]; }
        }
        return null;
    }
    /// <summary>
    /// There are three cases. A zero bet removes the chip and the cart entry, an existing chip gets
    /// its label and image updated, and otherwise a new chip is created. The cart is re-sent with
    /// the new amount in the last two cases.
    /// </summary>
    public void Instantiate(int bet)
    {
        if (currentBet == 0)
        {
            if (instance != null)
            {
                ThreeDiceMainScript.coinInstances.Remove(instance);
                ThreeDiceMainScript.mainScript.RemoveFromCart(cart);
                Destroy(instance);
                instance = null;
            }
            return;
        }

        GameObject gameObjectToBeInstantiated = getGameObjectToBeInstantiate(currentBet);

        if (instance != null)
        {
            instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(currentBet);
            instance.transform.Find("ChipImage").GetComponent<Image>().sprite = gameObjectToBeInstantiated.transform.Find("ChipImage").GetComponent<Image>().sprite;
            cart.myQuantity = currentBet;
            ThreeDiceMainScript.mainScript.AddToCart(cart);
            return;
        }

        // The chip is created at the spot's local position and then parented with
        // worldPositionStays false, so that position is kept relative to the container.
        instance = Instantiate(gameObjectToBeInstantiated, gameObject.transform.localPosition, Quaternion.identity) as GameObject;
        if (instance != null)
        {
            instance.transform.SetParent(ThreeDiceMainScript.coinInstancesContainer.transform, false);
            instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(currentBet);
            ThreeDiceMainScript.coinInstances.Add(instance);
        }
        cart.myQuantity = currentBet;
        ThreeDiceMainScript.mainScript.AddToCart(cart);
    }
    /// <summary>
    /// Moves the displayed chip into the container and registers it in Globals.m_looseObj with the
    /// loss speed of 400.
    /// </summary>
    public void CurrentLooseInstance(int bet)
    {
        if (instance)
        {
            instance.transform.SetParent(ThreeDiceMainScript.coinInstancesContainer.transform, false);
            instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(currentBet);
            ThreeDiceMainScript.coinInstances.Add(instance);
            Globals.LooseObjs Loose;
            Loose.m_sped = m_looseSpeed;
            Loose.LooseObj = instance;
            Globals.m_looseObj.Add(Loose);
        }
    }


    /// <summary>
    /// Moves the displayed chip into the container and registers it in Globals.m_winObj with the
    /// win speed of 400.
    /// </summary>
    public void CurrentWinInstance(int bet)
    {
        if (instance)
        {
            instance.transform.SetParent(ThreeDiceMainScript.coinInstancesContainer.transform, false);
            instance.transform.GetComponentInChildren<Text>().text = Globals.GetCoinAmount(currentBet);
            ThreeDiceMainScript.coinInstances.Add(instance);
            Globals.WinObjs Win;
            Win.m_sped = m_winspeed;
            Win.WinObj = instance;
            Globals.m_winObj.Add(Win);
        }
    }

    public void RemoveBet()
    {
        // This subtracts the spot's whole amount before it is zeroed below.
        ThreeDiceMainScript.TotalBet = ThreeDiceMainScript.TotalBet - currentBet;
        ThreeDiceMainScript.coinInstances.Remove(instance);
        ThreeDiceMainScript.mainScript.RemoveFromCart(cart);
        if (instance)
        {
            Destroy(instance);
        }
        instance = null;
        currentBet = 0;
        // When Globals.TotalBet reaches zero, the last-bet button reappears, enabled only if
        // previousBet has entries, and double-up is hidden.
        if (Globals.TotalBet == 0)
        {
            ThreeDiceMainScript.mainScript.lastBetButton.gameObject.SetActive(true);
            ThreeDiceMainScript.mainScript.lastBetButton.interactable = ThreeDiceMainScript.previousBet.Count != 0;
            ThreeDiceMainScript.mainScript.m_doubleUp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Ignores requests larger than the current bet. Otherwise it records an 'R' undo entry,
    /// subtracts the amount and redraws through Instantiate, which removes the chip once the bet
    /// reaches zero.
    /// </summary>
    public void MinusBet(int bet)
    {
        if (currentBet >= bet)
        {
            ThreeDiceMainScript.undoStack.Push(new TDUndo {cartItem = new TDMyCart {myBet = gameObject.name, myQuantity = bet}, operation = 'R'});
            ThreeDiceMainScript.TotalBet = ThreeDiceMainScript.TotalBet - bet;
            currentBet = currentBet - bet;
            Instantiate(currentBet);
            if (Globals.TotalBet == 0)
            {
                ThreeDiceMainScript.mainScript.lastBetButton.gameObject.SetActive(true);
                ThreeDiceMainScript.mainScript.lastBetButton.interactable = ThreeDiceMainScript.previousBet.Count != 0;
                ThreeDiceMainScript.mainScript.m_doubleUp.gameObject.SetActive(false);
            }
        }
    }
}
