/*
 * Turns clicks on one betting area into bet changes. Start reads the area's bet type and its
 * minimum and maximum stake from the object's tag. The click handler then adds, trims or deletes
 * the bet, depending on the mouse button and the shared delete flag. Each change updates
 * CurrentBet together with the shared BaccaratMainScript.TotalBet and pushes this button plus a
 * signed amount onto the paired undo stacks in Globals. One chip object per area shows the bet;
 * its picture and label follow the current amount. The win and lose handlers pass that chip object
 * to shared Globals lists, and DestroyAllAt removes it.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class BaccaratButtonMouseEvent : MonoBehaviour, IPointerClickHandler, IDeselectHandler
{
    /// <summary>
    /// Amount staked on this area. Each change to it in this class is mirrored in
    /// BaccaratMainScript.TotalBet and recorded on the undo stacks.
    /// </summary>
    public int CurrentBet = 0;
    public int value;
    /// <summary>
    /// Set in Start from the tag: 1 is Player, 2 Banker and 3 Tie, 4 and 5 are the any-double
    /// areas, and 6 and 7 the particular-double areas.
    /// </summary>
    public int type;
    public float m_winspeed;
    public float m_looseSpeed;
    /// <summary>
    /// Chip object that shows this area's bet. Start clears it, and it is created on the first bet.
    /// When the bet returns to zero it is destroyed but not set to null, so later checks rely on
    /// Unity's null test treating destroyed objects as null.
    /// </summary>
    public GameObject instance;
    public AudioClip m_clip;
    /// <summary>
    /// Minimum and maximum stake for this area, copied from Globals in Start. A bet of zero is
    /// accepted even though it is below the minimum.
    /// </summary>
    public float lowerLimit;
    public float upperLimit;

    private static Dictionary<string, int> hr;

    private void Start()
    {
        instance = null;
        
        // The tag chooses both the type code and the limit pair. If no case matches, the type and
        // limits keep their inspector values.
        switch (this.gameObject.tag)
        {
            case "Player":
                type = 1;
                lowerLimit = Globals.MinPlayerValue;
                upperLimit = Globals.MaxPlayerValue;
                break;
            case "Banker":
                type = 2;
                lowerLimit = Globals.MinBankerValue;
                upperLimit = Globals.MaxBankerValue;
                break;
            case "Tie":
                type = 3;
                lowerLimit = Globals.MinTieValue;
                upperLimit = Globals.MaxTieValue;
                break;
            case "ADoublePlayer":
                type = 4;
                lowerLimit = Globals.MinADoublePlayerValue;
                upperLimit = Globals.MaxADoublePlayerValue;
                break;
            case "ADoubleBanker":
                type = 5;
                lowerLimit = Globals.MinADoubleBankerValue;
                upperLimit = Globals.MaxADoubleBankerValue;
                break;
            case "PDoublePlayer":
                type = 6;
                lowerLimit = Globals.MinPDoublePlayerValue;
                upperLimit = Globals.MaxPDoublePlayerValue;
                break;
            case "PDoubleBanker":
                type = 7;
                lowerLimit = Globals.MinPDoubleBankerValue;
                upperLimit = Globals.MaxPDoubleBankerValue;
                break;
        }

        if (this.gameObject.name.Contains("PlayerDouble"))
        {
            // Trim strips the listed letters from both ends, so a name such as PlayerDouble3
            // leaves "3" and value becomes 2. Any other leftover characters make Convert.ToInt32
            // throw.
            value = Convert.ToInt32(this.gameObject.name.Trim('P', 'l', 'a', 'y', 'e', 'r', 'D', 'o', 'u', 'b', 'l', 'e')) - 1;
        }else if (this.gameObject.name.Contains("BankerDouble"))
        {
            value = Convert.ToInt32(this.gameObject.name.Trim('B', 'a', 'n', 'k', 'e', 'r', 'D','o', 'u', 'b', 'l', 'e')) - 1;
        }else
        {
            // Areas whose name contains neither marker get -1.
            value = -1;
        }
        
    }
    public void OnDeselect(BaseEventData data)
    {
        // When the area loses focus holding a partial bet below the minimum, the player is only
        // warned and the bet stays as it is.
        if (CurrentBet != 0 && CurrentBet < lowerLimit)
        {
            MessageBox.Show("Lower Limit is " + lowerLimit);
        }

    }
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // No bet changes while interaction is blocked or an auto spin is running or looping.
            if (!Globals.boolInteractable || AutoSpinControler.thisObj.spin != 0 || AutoSpinControler.thisObj.loop == true)
                return;
            
            if(BaccaratMainScript.chipSelected <= 0)
            {
                MessageBox.Show("Please Select Chip");
                return;
            }

            if (eventData.button == PointerEventData.InputButton.Left)
                {
                this.GetComponent<AudioSource>().PlayOneShot(m_clip);
                if (BaccaratMainScript.deleteBetFlag == false)
            {
                // CheckBetLimit can raise the amount to the minimum. For example, a first chip of
                // 10 on an area with a minimum of 50 stakes 50.
                int chip = CheckBetLimit();

                if (Globals.UserMoney >= chip)
                {
                    // Bets are placed only for user type 0. Other user types hear the click sound,
                    // but nothing is staked.
                    if (Globals.UserType == 0)
                    {
                        PlaceBets(lowerLimit, upperLimit, (int)chip);
                    }
                }
                else
                {
                    MessageBox.Show("Low balance");
                }
            }
            else
            {
                // In delete mode the whole bet is removed at once and recorded as a single
                // negative undo entry.
                if (CurrentBet > 0)
                {
                    Globals.stackBaccaratUndo.Push(this);
                    Globals.stackBaccaratUndoVal.Push(-CurrentBet);
                    BaccaratMainScript.TotalBet -= CurrentBet;
                    CurrentBet = 0;
                    BaccaratMainScript.CoinInstances.Remove(instance);
                    Destroy(instance);
                    // Once no bet is left anywhere, the last-bet button returns, double-up is
                    // hidden, and delete mode is switched off and made non-interactable.
                    if(BaccaratMainScript.TotalBet == 0)
                    {
                            BaccaratMainScript.mainScript.lastBetButton.gameObject.SetActive(true);
                            BaccaratMainScript.mainScript.m_doubleUp.gameObject.SetActive(false);
                            BaccaratMainScript.mainScript.deleteBetToggle.isOn = BaccaratMainScript.mainScript.deleteBetToggle.interactable =false;

                        }
                    }
                }
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Right)
        {
            if (!Globals.boolInteractable || AutoSpinControler.thisObj.spin != 0 || AutoSpinControler.thisObj.loop == true)
                return;

            if (BaccaratMainScript.deleteBetFlag == false)
            {
                // A right click takes one selected chip off. If that would drop the bet below the
                // minimum, the whole bet is removed instead. Example: with a bet of 100, a chip of
                // 10 and a minimum of 50, the bet becomes 90; a bet of 50 would fall to 40, so all
                // 50 are removed.
                float chipleft = CurrentBet - BaccaratMainScript.chipSelected;
                if (chipleft >= lowerLimit)
                {
                        
                    this.GetComponent<AudioSource>().PlayOneShot(m_clip);
                    MinusBet(BaccaratMainScript.chipSelected);                    
                }
                else if (chipleft <= lowerLimit)
                {
                    
                    if (CurrentBet <= 0)
                        return;
                    MinusBet(CurrentBet);
                }
            }
        }

    }
    

    /// <summary>
    /// Returns the amount to stake. That is the selected chip, unless the bet after adding it would
    /// still be below the minimum; then it returns the minimum and shows a warning.
    /// </summary>
    int CheckBetLimit()
    {
        if (CurrentBet + BaccaratMainScript.chipSelected < lowerLimit)
        {
            MessageBox.Show("Lower Limit is " + lowerLimit);
            return (int)lowerLimit;
        }

        return BaccaratMainScript.chipSelected;
    }

    /// <summary>
    /// Removes bet from this area only when the area holds at least that much, and records the
    /// negative amount for undo. It then picks a new chip picture for the remaining total (1500
    /// minus 500 leaves 1000, shown with chips[5]), or destroys the chip object when nothing is
    /// left.
    /// </summary>
    void MinusBet(int bet)
    {
        if (CurrentBet >= bet)
        {
            Globals.stackBaccaratUndo.Push(this);
            Globals.stackBaccaratUndoVal.Push(-bet);
            BaccaratMainScript.TotalBet -= bet;
            CurrentBet -= bet;
            GameObject GO = getGameObjectToBeInstantiated();
            if (CurrentBet > 0)
            {
                if (instance == null)
                {
                    instance = Instantiation(GO);
                    instance.transform.SetParent(BaccaratMainScript.coinInstancesContainer.transform, false);
                    BaccaratMainScript.CoinInstances.Add(instance);
                }
                else
                {
                    instance.transform.Find("ChipImage").GetComponent<Image>().sprite = GO.transform.Find("ChipImage").GetComponent<Image>().sprite;
                }
                instance.transform.Find("Label").GetComponent<Text>().text = Globals.GetCoinAmount(CurrentBet);
                BaccaratMainScript.mainScript.undoButton.interactable = true;
            }
            if (CurrentBet == 0)
            {
                BaccaratMainScript.CoinInstances.Remove(instance);
                Destroy(instance);
            }
            if (BaccaratMainScript.TotalBet == 0)
            {
                BaccaratMainScript.mainScript.lastBetButton.gameObject.SetActive(true);
                BaccaratMainScript.mainScript.m_doubleUp.gameObject.SetActive(false);
                BaccaratMainScript.mainScript.deleteBetToggle.isOn = BaccaratMainScript.mainScript.deleteBetToggle.interactable = false;
            }
        }
    }
    /// <summary>
    /// When the draw type contains F, bets are accepted only while more than five seconds remain:
    /// 0:06 passes and 0:05 is refused. Other draw types place the bet directly.
    /// </summary>
    public void PlaceBets(float lowerlimit, float upperlimit, int chip)
    {
        if (BaccaratMainScript.drtype.Contains("F"))
        {
            if ((Globals.timeRemaining.Seconds > 5 || Globals.timeRemaining.Minutes > 0))
            {
                PlacingBets(lowerlimit, upperlimit, chip);
            }
            else
            {
                MessageBox.Show("No More Bets Allowed");
            }
        }
        else
        {
            PlacingBets(lowerlimit, upperlimit, chip);
        }
    }

    public void PlacingBets(float lowerlimit, float upperlimit, int chip)
    {
        // The upper limit is tested with the selected chip value, while the amount actually added
        // is chip.
        if ((float)(CurrentBet + BaccaratMainScript.chipSelected) <= upperlimit)
        {
            // Records the chip and this button in BaccaratMainScript. The undo stacks receive this
            // button and the positive amount as a pair, and they must stay the same length.
            BaccaratMainScript.recordedChipValue = (int)chip;
            BaccaratMainScript.recordedBetButton = this;
            BaccaratMainScript.TotalBet += chip;
            CurrentBet += chip;
            Globals.stackBaccaratUndo.Push(this);
            Globals.stackBaccaratUndoVal.Push(chip);
            if (CurrentBet > 0)
            {
                // The chip object is created on the first bet and reused after that; only its
                // picture and label change.
                GameObject GO = getGameObjectToBeInstantiated();
                if (instance == null)
                {
                    instance = Instantiation(GO);
                    instance.transform.SetParent(BaccaratMainScript.coinInstancesContainer.transform, false);
                    BaccaratMainScript.CoinInstances.Add(instance);
                }
                else
                {
                    instance.transform.Find("ChipImage").GetComponent<Image>().sprite = GO.transform.Find("ChipImage").GetComponent<Image>().sprite;
                }
                instance.transform.Find("Label").GetComponent<Text>().text = Globals.GetCoinAmount(CurrentBet);
                BaccaratMainScript.mainScript.undoButton.interactable = true;
            }
        }
        else
        {
            MessageBox.Show("Your Upper Limit is " + (float)upperlimit);
        }
    }
    /// <summary>
    /// Chooses the chip prefab for the largest denomination that divides the current bet. For
    /// example, 1500 is not a multiple of 1000 but is a multiple of 500, so chips[4] is returned.
    /// Every integer is a multiple of 1, so any positive bet gets a prefab, and null comes back
    /// only for zero or negative bets.
    /// </summary>
    public GameObject getGameObjectToBeInstantiated()
    {
        if(CurrentBet > 0)
        {
            if (CurrentBet % 100000 == 0)
            {
                return BaccaratMainScript.chips[9];
            }
            else if (CurrentBet % 25000 == 0)
            {
                return BaccaratMainScript.chips[8];
            }
            else if (CurrentBet % 10000 == 0)
            {
                return BaccaratMainScript.chips[7];
            }else if (CurrentBet % 5000 == 0)
            {
                return BaccaratMainScript.chips[6];
            }
            else if (CurrentBet % 1000 == 0)
            {
                return BaccaratMainScript.chips[5];
            }
            else if (CurrentBet % 500 == 0)
            {
                return BaccaratMainScript.chips[4];
            }
            else if (CurrentBet % 100 == 0)
            {
                return BaccaratMainScript.chips[3];
            }
            else if (CurrentBet % 50 == 0)
            {
                return BaccaratMainScript.chips[2];
            }
            else if (CurrentBet % 10 == 0)
            {
                return BaccaratMainScript.chips[1];
            }
            else if (CurrentBet % 1 == 0)
            {
                return BaccaratMainScript.chips[0];
            }
        }
        return null;
    }
    /// <summary>
    /// Creates the chip at the button's local position with unit scale. The callers reparent it
    /// with worldPositionStays false, so that position becomes the chip's offset inside the coin
    /// container.
    /// </summary>
    public GameObject Instantiation(GameObject toBeInstanciated)
    {
        if (toBeInstanciated != null)
        {
            GameObject instance = Instantiate(toBeInstanciated, this.gameObject.transform.localPosition, Quaternion.identity) as GameObject;
            instance.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
            return instance;
        }
        return null;
    }
 

    /// <summary>
    /// Adds the chip object, with the lose speed, to Globals.m_looseObj; nothing is moved here.
    /// </summary>
    public void LooseInstance()
    {

        if (instance != null)
        {
            Globals.LooseObjs looseObj;
            looseObj.m_sped = m_looseSpeed;
            looseObj.LooseObj = instance;
            Globals.m_looseObj.Add(looseObj);
        }
    }
    
    /// <summary>
    /// Adds the chip object, with the win speed, to Globals.m_winObj for later handling.
    /// </summary>
    public void WinInstance()
    {

        if (instance != null)
        {
            Globals.WinObjs winObj;
            winObj.m_sped = m_winspeed;
            winObj.WinObj = instance;
            Globals.m_winObj.Add(winObj);
        }

    }

    /// <summary>
    /// Uses Unity's object truth test, so a chip that is already destroyed is skipped. CurrentBet
    /// and TotalBet are left unchanged.
    /// </summary>
    public void DestroyAllAt()
    {
        if (instance)
        {
            BaccaratMainScript.CoinInstances.Remove(instance);
            Destroy(instance);
        }
    }
}
