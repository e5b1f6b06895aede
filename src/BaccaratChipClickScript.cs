using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One chip of the baccarat chip row: a click makes the chip, named by its value ("500(Clone)"),
/// the chip bets are placed with, and its slot the selected chip.
/// </summary>
public class BaccaratChipClickScript : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        BaccaratMainScript.chipSelected = int.Parse(gameObject.name.TrimEnd("(Clone)".ToCharArray()));
        Globals.m_selectedChipIndex = Array.IndexOf(Globals.m_Chipvalue, BaccaratMainScript.chipSelected);
    }
}
