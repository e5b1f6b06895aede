/*
 * Keeps the jackpot table's round state in static fields shared with every Jackpot_BetClick
 * button: the selected chip, the balance, the running total and a stake dictionary keyed by button
 * object name. Play saves the current stakes and total as the last bet, then Clear resets the
 * table. LastBet clears the table and replays that saved bet through each button's lastbet, and
 * DoubleUp asks each replayed button to double its stake. Buttons call UpdateTotaBet after each
 * change, and it rebuilds the total from the dictionary. Awake must run before any button uses the
 * static jackpot_gamemanger reference.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.EventSystems;
using System;

public class Jackpot_GameManger : MonoBehaviour {
    static public Jackpot_GameManger jackpot_gamemanger;
    public static int ChipSelecte = 0;
    public static float Balance = 500;
    public static float TotalBet = 0;
    public static float LastTotaBet = 0;
    /// <summary>
    /// Keys are button GameObject names. LastBet and DoubleUp parse them with int.Parse and use
    /// them as indexes into SingleBetButton, so each bet button must be named after its position in
    /// that array.
    /// </summary>
    public static Dictionary<string, float> BetButtonDictionery = new Dictionary<string, float>();
    /// <summary>
    /// Stays null until the first Play, so Clear and LastBet check for null before using it.
    /// </summary>
    public static Dictionary<string,float> LastBetDictionery ;
    
    [Space]
    public Text TotalBetText;

    [Space]
    [Header("GameObject")]
    public GameObject[] SingleBetButton;
    
    public Button LastBetButton;
    public Button DoubleupButtton;

    void Awake()
    {
        jackpot_gamemanger = this;
    }
    // Use this for initialization
    void Start () {
        ChipSelecte = 5;
        LastTotaBet = 0;
        LastBetButton.interactable = false;
        DoubleupButtton.interactable = false;
    }

    // Update is called once per frame
    void Update () {
		
	}
    public void Play()
    {

        //printing the Current Bet step by step
        if (BetButtonDictionery.Count > 0)
        {
            if(LastBetDictionery!= null)
            {
                LastBetDictionery.Clear();
            }
            foreach (KeyValuePair<string, float> key in BetButtonDictionery.OrderBy(key => key.Key))
            {
                print(key.Key + " ----Bet---- " + key.Value);
            }
        }
        //Copies current Bet to the Last Bet Dictionery
        LastBetDictionery = new Dictionary<string, float>(BetButtonDictionery);
        //Save the current Bet T Store Last Total Bet
        LastTotaBet = TotalBet;
        //Play 
        Clear();
        //Setting Last Bet and double Up start 
        if (LastBetDictionery.Count > 0)
        {
            LastBetButton.interactable = true;
            DoubleupButtton.interactable = false;
        }
    }
    public void Clear()
    {
      
        //Setting Last Bet and double Up start 
        if (LastBetDictionery != null && LastBetDictionery.Count > 0)
        {
            LastBetButton.interactable = true;
            DoubleupButtton.interactable = false;
        }
         //running loop to find all childenobject & reset from Single BetButton array
        for (int i = 0; i < SingleBetButton.Length; i++)
        {
            // Child index 1 of each button is treated as its stake label, so the reset depends on
            // that hierarchy layout.
            SingleBetButton[i].transform.GetChild(1).GetComponent<Text>().text = string.Empty;
            SingleBetButton[i].transform.GetComponent<Jackpot_BetClick>().Ammount = 0;
            SingleBetButton[i].transform.GetComponent<Jackpot_BetClick>().temp = 0;
        }
        TotalBet = 0;
        TotalBetText.text = "0.00";
        //remove all items in BetButtonDictionery
        BetButtonDictionery.Clear();
    }
    public void LastBet()
    {
        //Clear Current Bet
        Clear();
        if (LastBetDictionery != null && LastBetDictionery.Count>0)
        {
            LastBetButton.interactable = false;
            DoubleupButtton.interactable = true;
        }
        
        //Update the Last bet to Last Bet Dictionery
        if (LastBetDictionery != null)
        {
            if (LastBetDictionery.Count > 0)
            {
                foreach (KeyValuePair<string, float> key in LastBetDictionery)
                {
                    SingleBetButton[int.Parse(key.Key)].transform.GetComponent<Jackpot_BetClick>().lastbet(key.Value);
                    print(key.Key + " ----Bet---- " + key.Value);

                }
            }
        }
        else
        {
            print("No Last Bet Aviable");
        }

    }
    public void DoubleUp()
    {
        float temp = 0.0f;
        //current Game Bet temp=for double
        foreach (KeyValuePair<string, float> key in BetButtonDictionery)
        {
            if (LastBetDictionery.ContainsKey(key.Key))
            {
                // Stakes on buttons that are also in the last bet count twice and others count
                // once. For example, current stakes {"2":10,"5":20} with a last bet only on "2"
                // give 10*2+20 = 40, which is then compared with Balance.
                temp += (key.Value * 2);
            }
            else
            {
                temp = temp + key.Value;
            }
        }
        if (temp <= Balance)
        {
            //last bet * 2 =Double
            foreach (KeyValuePair<string, float> key in LastBetDictionery)
            {
                   SingleBetButton[int.Parse(key.Key)].transform.GetComponent<Jackpot_BetClick>().DoubleUp();
            }
        }
        else
        {
            Debug.Log("Low Balence");
        }
    }
    public void UpdateTotaBet()
    {
        float temp = 0;
        foreach (KeyValuePair<string, float> key in BetButtonDictionery)
        {
                temp += key.Value;

        }
        TotalBet = temp;
        TotalBetText.text = TotalBet.ToString();
    }
}
