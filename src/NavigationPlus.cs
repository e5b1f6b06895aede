/*
 * Moves keyboard focus between input fields. Each frame, Update reads the arrow keys and Tab, asks
 * the currently selected InputField for its navigation neighbour above or below, and selects that
 * neighbour through the EventSystem cached in Start. Up arrow or Shift+Tab moves up; down arrow or
 * Tab without Shift moves down.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class NavigationPlus : MonoBehaviour
{

    /// <summary>
    /// Static, so the last NavigationPlus to run Start sets it for every instance.
    /// </summary>
    public static EventSystem eventSystem;
    void Start()
    {
        eventSystem = EventSystem.current;
    }
    private void Update()
    {
        // Forces the mouse cursor visible every frame.
        Cursor.visible = true;
        // GetKeyDown fires once per press, so each arrow or Tab press steps one field.
        if (Input.GetKeyDown(KeyCode.UpArrow) || ((Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift)) && Input.GetKeyDown(KeyCode.Tab)))
        {
            NavigateToUp(eventSystem.currentSelectedGameObject);
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow) || (Input.GetKeyDown(KeyCode.Tab) && !Input.GetKey(KeyCode.RightShift) && !Input.GetKey(KeyCode.LeftShift)))
        {
            NavigateToDown(eventSystem.currentSelectedGameObject);
        }
    }

    private void NavigateToUp(GameObject navigateTo)
    {
        try
        {
            if (navigateTo != null)
            {
                // Focus moves only when the selected object has an InputField whose Navigation
                // settings give a neighbour above; otherwise the selection stays where it is.
                if (navigateTo.GetComponent<InputField>().FindSelectableOnUp())
                {
                    eventSystem.SetSelectedGameObject(navigateTo.GetComponent<InputField>().FindSelectableOnUp().gameObject);
                }
            }
        }
        catch (NullReferenceException)
        {
            //no upper object present
        }
    }

    private void NavigateToDown(GameObject navigateTo)
    {
        try
        {
            if (navigateTo != null)
            {
                // Same rule as NavigationPlus.NavigateToUp, using the neighbour below.
                if (navigateTo.GetComponent<InputField>().FindSelectableOnDown())
                {
                    eventSystem.SetSelectedGameObject(navigateTo.GetComponent<InputField>().FindSelectableOnDown().gameObject);
                }
            }
        }
        catch (NullReferenceException)
        {
        }
    }
}
