/*
 * Controls a ten-segment wheel with a four-segment jackpot wheel on top of the shared jackpot
 * controller. Start shows the bet limits and, for timed draws, turns the wheel to the last drawn
 * number. PlayAnimtion spins both wheels with DOTween. When the main wheel finishes, the win image
 * shows and the flow continues in one of two ways. A win opens WinningPopup, whose
 * ACTION_OFF_WINOBJECT event calls ReadyToNextBet. No win waits four seconds. DisplayResult fills
 * the recent-results texts.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SingleJP : JACKPOT_GAMECONTROLLER
{
    [SerializeField] private float WheelRotateTime = 5f;
    [SerializeField] private GameObject Wheel;
    [SerializeField] private GameObject JackpotWheel;
    [SerializeField] private Text[] last10Result;
    [SerializeField] private GameObject WinObject;
    [SerializeField] private Text MinMixText;

    private void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one handler per enabled period.
        // The base calls keep the controller's own hooks.
        Globals.ACTION_OFF_WINOBJECT += ReadyToNextBet;
        base.OnEnable();
    }
    private void OnDisable()
    {
        Globals.ACTION_OFF_WINOBJECT -= ReadyToNextBet;
        base.OnDisable();
    }

    private void Start()
    {
        Init();
        MinMixText.text = "Min :- " + limitList[0].LowerLimit + "        Max :- " + limitList[0].UpperLimit;
        if (DrType.Contains("F"))
        {
            int num = int.Parse(System.Text.Encoding.ASCII.GetString(Globals.DrawResultList[Globals.DrawResultList.Count - 1].slno));
            // Each of the 10 segments spans 36 degrees, so number 3 turns the wheel 108 degrees.
            float ang = 36 * num;
            print("result " + num);
            Wheel.transform.Rotate(new Vector3(0f, 0f, ang));
        }
    }

    public void OnclickSetdata(Toggle t)
    {
        SetChip(t);
    }

    public override void PlayAnimtion(int[] _result, string _jackpotNumber)
    {
        print("RESUMT " + _result);
        WinNumber = _result[0];
        JackpotNumber = int.Parse(_jackpotNumber);
        // Ten full turns plus the offset. Result 3 gives 3600 + 36 × 7 = 3852, applied as a
        // negative angle.
        float toAngle = (360 * 10) + (36 * (10 - _result[0]));
        // The jackpot wheel has four 90-degree segments. Jackpot 1 gives 3600 + 270 = 3870.
        float jptoAngle = (360 * 10) + (90 * (4 - JackpotNumber));
        print(toAngle + " JP " + jptoAngle);
        Globals.ACTION_ANIMATION_SOUNDON();
        // FastBeyond360 makes the tween spin the full turns instead of taking the shortest path.
        JackpotWheel.transform.DORotate(new Vector3(0f, -jptoAngle, 0f), WheelRotateTime, RotateMode.FastBeyond360).SetLoops(1).SetEase(Ease.InOutQuart);
        // Both tweens share the same duration, and only the main wheel's completion continues the
        // flow.
        Wheel.transform.DORotate(new Vector3(0f, 0f, -toAngle), WheelRotateTime, RotateMode.FastBeyond360).SetLoops(1).SetEase(Ease.InOutQuart).OnComplete(() =>
        {
            WheelRotComplete();
        });
        print("History List " + Globals.listHistory.Count);
    }
    void WheelRotComplete()
    {
        Globals.ACTION_ANIMATION_SOUNDOFF();
        Globals.ACTION_WINIMAGE_ON(WinNumber.ToString());
        if (Globals.TotalWin > 0)
        {
            print("AAA");
            WinTextAssign(Globals.TotalWin);
            WinObject.SetActive(true);
        }
        else
        {
            // With no win, the result image stays for four seconds before betting reopens.
            Invoke("ReadyToNextBet", 4f);
        }
    }
    void ReadyToNextBet()
    {
        Globals.ACTION_WINIMAGE_OFF(WinNumber.ToString());
        ReadyToBet();
    }

    public override void DisplayResult(bool b)
    {
        print("Display Result" + Globals.DrawResultList.Count);
        // Takes the last N draws, where N is the number of text slots, newest first. With 12 draws
        // and 10 slots, 2 are skipped.
        var lastItems = Globals.DrawResultList
                        .Skip(Math.Max(0, Globals.DrawResultList.Count() - last10Result.Length))
                        .Reverse();
        // Filling from the last slot down puts the newest result in the last text and the oldest
        // shown in the first.
        int i = last10Result.Length - 1;
        foreach (var item in lastItems)
        {
            last10Result[i].text = System.Text.Encoding.ASCII.GetString(item.slno);
            print(i + " " + System.Text.Encoding.ASCII.GetString(item.draw_time) + " " + System.Text.Encoding.ASCII.GetString(item.slno));
            i--;
        }

    }
}
