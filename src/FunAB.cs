/*
 * Runs a card-dealing round display and its betting controls. PlayAnimtion copies the result
 * indices, and MoveCard then deals them one at a time through chained DOTween tweens, calling
 * itself until every index is shown. AnimationComplete raises the win-image action, then either
 * shows WinObject or schedules ReadyToNextBet after 4 seconds. While this component is enabled,
 * ReadyToNextBet is also subscribed to Globals.ACTION_OFF_WINOBJECT. DisplayResult turns the
 * newest result strings into card-sprite indices for the history strip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FunAB : JACKPOT_GAMECONTROLLER
{
    [SerializeField] private GameObject _chipPrefab;
    [SerializeField] private GameObject WinObject;
    [SerializeField] private CardsScriptableData carddata;
    [SerializeField] private Image[] last05Result;

    [SerializeField] private GameObject CardStartGameobject;
    [SerializeField] private GameObject CardAndarGameobject;
    [SerializeField] private GameObject CardBaharGameobject;
    [SerializeField] private GameObject CardMiddleGameobject;
    [SerializeField] private GameObject Card;
    [SerializeField] private Sprite PlanSideCard;
    [SerializeField] private Sprite TransperantCard;
    [SerializeField] private Image TimerCircle;
    [SerializeField] private Sprite[] AorB;
    [SerializeField] private List<Sprite> chipimages;
    [SerializeField] private float CardSpeed = 1f;

    /// <summary>
    /// Interactable states of LastbetBtn and DoubleUpBtn, saved when delete mode turns on and put
    /// back when it turns off with chips still placed.
    /// </summary>
    private bool forlastbet;
    private bool forDoublebet;

    /// <summary>
    /// Jackpot string given to PlayAnimtion; the same value goes to both the win-image on and off
    /// actions, so they act on the same target.
    /// </summary>
    private string AnimationResult = string.Empty;

    private void OnEnable()
    {
        Globals.ACTION_OFF_WINOBJECT += ReadyToNextBet;
        base.OnEnable();
    }

    private void OnDisable()
    {
        Globals.ACTION_OFF_WINOBJECT -= ReadyToNextBet;
        base.OnDisable();
    }

    // Start is called before the first frame update
    void Start()
    {
        Globals.CHIP_PREFAB = _chipPrefab;
        Init();

        Card.transform.position = CardStartGameobject.transform.position;

        // Copies the inspector chip sprites into a global array for code that reads
        // Globals.GloblaChipImages.
        Globals.GloblaChipImages = new Sprite[chipimages.Count];
        for (int i = 0;i< chipimages.Count; i++)
        {
            Globals.GloblaChipImages[i] = chipimages[i];
        }

        AnimationGameobjectOnOff(false);
        // Replaces any inspector value, so each deal move lasts 0.5 seconds.
        CardSpeed = 0.5f;
    }

    public void OnclickSetdata(Toggle t)
    {
        SetChip(t);
    }

    /// <summary>
    /// Turning the toggle on disables the Clean, Undo, LastBet and DoubleUp buttons, saving the
    /// last two states first. Turning it off enables Clean and Undo again. DeletToggle is set
    /// before ACTION_DELETBET fires in both branches, so handlers see the new mode.
    /// </summary>
    public void DeletBet(Toggle t)
    {
        if (t.isOn)
        {
            CleanBtn.interactable = false;
            UndoBtn.interactable = false;
            forlastbet = LastbetBtn.interactable;
            forDoublebet = DoubleUpBtn.interactable;
            LastbetBtn.interactable = false;
            DoubleUpBtn.interactable = false;
            Globals.DeletToggle = true;
            Globals.ACTION_DELETBET();
        }
        else
        {
            CleanBtn.interactable = true;
            UndoBtn.interactable = true;
            Globals.DeletToggle = false;
            Globals.ACTION_DELETBET();
            // With no chips on the table, only LastBet is offered, and only if a previous bet is
            // recorded; otherwise both buttons stay disabled.
            if (Globals.ChipCount <= 0)
            {
                if (Globals.lastBetbuttons.Count > 0)
                {
                    LastbetBtn.interactable = true;
                    DoubleUpBtn.interactable = false;
                }
            }
            else
            {
                LastbetBtn.interactable = forlastbet;
                DoubleUpBtn.interactable = forDoublebet;
            }
            print("Count " + Globals.ChipCount);
        }
        print("A");
    }

    /// <summary>
    /// Index into dummyResultList of the card being dealt; it also picks the target slot.
    /// </summary>
    int cardCount;
    int[] dummyResultList;

    public override void PlayAnimtion(int[] result, string jackpot)
    {


        AnimationGameobjectOnOff(true);

        cardCount = 0;

        // The deal works on its own copy of the result ints, so later writes to the caller's array
        // do not change the animation.
        dummyResultList = new int[result.Length];

        System.Array.Copy(result, dummyResultList, result.Length);

        AnimationResult = jackpot;

        MoveCard();


        
    }

    /// <summary>
    /// The slot is chosen by position: index 0 goes to the middle, odd indices to
    /// CardBaharGameobject and even indices to CardAndarGameobject. For 4 results that is middle,
    /// Bahar, Andar, Bahar. An empty result array finishes at once, because 0 equals the length.
    /// </summary>
    void MoveCard()
    {
        if (cardCount == dummyResultList.Length)
        {
            Debug.Log(cardCount + "--CC");
            Card.SetActive(false);
            AnimationComplete();
            return;
        }

        Transform EndPos = null;

        // Before every deal the card is hidden and reset to its plain back at the start position,
        // so each card starts out the same.
        Card.SetActive(false);

        Card.GetComponent<Image>().sprite = PlanSideCard;

        Card.transform.position = CardStartGameobject.transform.position;

        EndPos = null;

        if(cardCount == 0)
        {
            EndPos = CardMiddleGameobject.transform;
        }
        else if (cardCount % 2 == 1)
        {
            EndPos = CardBaharGameobject.transform;
        }
        else
        {
            EndPos = CardAndarGameobject.transform;
        }

        Card.SetActive(true);
        Card.transform.DOMove(EndPos.position, CardSpeed).SetEase(Ease.InOutCubic).OnComplete(() =>
        {
            // A turn to -90 degrees on Y leaves the card edge-on, so the swap from back to face is
            // not seen before it turns back.
            Card.transform.DORotateQuaternion(Quaternion.Euler(0,-90,0) , 0.2f).OnComplete(() =>
            {
                Card.GetComponent<Image>().sprite = carddata.Cards[dummyResultList[cardCount]];
                Card.transform.DORotateQuaternion(Quaternion.Euler(0, 0, 0), 0.2f).OnComplete(() =>
                {
                    EndPos.GetComponent<Image>().sprite = carddata.Cards[dummyResultList[cardCount]];
                    // The index is raised only inside the last callback, so every lambda above
                    // reads the same card index.
                    cardCount++;
                    MoveCard();
                });
            });
        });
    }

    void AnimationComplete()
    {
        Globals.ACTION_WINIMAGE_ON(AnimationResult);

        if (Globals.TotalWin > 0)
        {
            WinTextAssign(Globals.TotalWin);
            WinObject.SetActive(true);
        }
        else
        {
            // Invoke calls by name, so this string must match the method name ReadyToNextBet.
            Invoke("ReadyToNextBet", 4);
        }
    }

    /// <summary>
    /// Resets the transaction text, clears and hides the three slots, and turns off the win image,
    /// then returns to betting through ReadyToBet.
    /// </summary>
    private void ReadyToNextBet()
    {

        print("ATATATATATAT");

        TranIdText.text = "TranID : -";

        AnimationGameobjectOnOff(false);

        Globals.ACTION_WINIMAGE_OFF(AnimationResult);

        ReadyToBet();

    }

    /// <summary>
    /// Always resets all three slots to the transparent sprite, whether they are being shown or
    /// hidden, so old cards never show again.
    /// </summary>
    void AnimationGameobjectOnOff(bool b)
    {
        CardAndarGameobject.GetComponent<Image>().sprite = TransperantCard;
        CardBaharGameobject.GetComponent<Image>().sprite = TransperantCard;
        CardMiddleGameobject.GetComponent<Image>().sprite = TransperantCard;
        CardAndarGameobject.SetActive(b);
        CardBaharGameobject.SetActive(b);
        CardMiddleGameobject.SetActive(b);
    }

    /// <summary>
    /// Leaves delete mode and empties the result history.
    /// </summary>
    public override void ClearFromGame()
    {
        Globals.DeletToggle = false;

        Globals.AB_ResultList.Clear();
    }

    public override void TimerExstraFunction(float _f)
    {
        // _f is measured against 60: at _f = 30 the circle is half filled, with a colour halfway
        // between red and green.
        TimerCircle.fillAmount = (_f / 60f);
        TimerCircle.color = Color.Lerp(Color.red,Color.green, _f / 60f);
    }

    public override void DisplayResult(bool b)
    {

        // Keeps the last last05Result.Length entries, newest first. With 8 results and 5 slots it
        // skips 3, keeps 5 and reverses them.
        IEnumerable<Globals.ab_result> qr = Globals.AB_ResultList.Skip(Math.Max(0, (Globals.AB_ResultList.Count())-last05Result.Length)).Reverse();

        int squenceCount = 0;

        string cardNumber = string.Empty;

        char[] Charshortname = new char[3];

        int collarNumber = 0;

        foreach (Globals.ab_result item in qr)
        {
            // Character 0 chooses the side badge ('A' gives AorB[0]), character 1 the suit, and
            // character 2 the rank.
            cardNumber = item.ResultArray[0];

            // Each suit gives an offset of 13: C 0, D 13, H 26, S 39.
            switch (cardNumber[1])
            {
                case 'C':
                    collarNumber = 0;
                    break;

                case 'D':
                    collarNumber = 13;
                    break;

                case 'H':
                    collarNumber = 26;
                    break;

                case 'S':
                    collarNumber = 39;
                    break;                       
            }


            switch (cardNumber[2])
            {
                case 'T':
                    collarNumber += 9;
                    break;
                case 'J':
                    collarNumber += 10;
                    break;
                case 'Q':
                    collarNumber += 11;
                    break;
                case 'K':
                    collarNumber += 12;
                    break;

                default:
                    // A digit rank is its character code minus 49 ('1'), so '2' gives 1 and '9'
                    // gives 8. For example, "AH7" gives 26 + 6 = 32.
                    collarNumber = collarNumber + cardNumber[2] - 49;
                    break;
            }

            print("Result is" + collarNumber);

            if(cardNumber[0] == 'A')
            {
                last05Result[squenceCount].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = AorB[0];
            }
            else
            {
                last05Result[squenceCount].gameObject.transform.GetChild(0).GetComponent<Image>().sprite = AorB[1];
            }

            // Cards must be stored in suit blocks of 13, in the order C, D, H, S, for this index
            // to pick the right sprite.
            last05Result[squenceCount].sprite = carddata.Cards[collarNumber];

            squenceCount++;
        }

    }
}
