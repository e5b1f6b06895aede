/*
 * Moves the UI selection between InputFields when the arrow keys, Tab or Shift+Tab are pressed,
 * but only while DerbyMainScript.eventFlag is set. Update maps each key to one direction and
 * passes the currently selected object to the matching helper. The helper asks that object's
 * InputField for its navigation neighbour in that direction and selects it through
 * DerbyMainScript.eventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DerbyNavigation : MonoBehaviour
{

    void Update()
    {
        // While DerbyMainScript.eventFlag is false all keys are ignored; otherwise only the first
        // matching key in this chain is handled each frame.
        if (DerbyMainScript.eventFlag)
        {
            // Shift+Tab has to be tested before plain Tab, because holding LeftShift while
            // pressing Tab would also pass the Tab check in the right branch.
            if (Input.GetKeyDown(KeyCode.LeftArrow) || (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.Tab)))
            {
                this.NavigateToLeft(DerbyMainScript.eventSystem.currentSelectedGameObject);
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Tab))
            {
                this.NavigateToRight(DerbyMainScript.eventSystem.currentSelectedGameObject);
            }
            else if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                this.NavigateToUp(DerbyMainScript.eventSystem.currentSelectedGameObject);
            }
            else if (Input.GetKeyDown(KeyCode.DownArrow))
            {
                this.NavigateToDown(DerbyMainScript.eventSystem.currentSelectedGameObject);
            }
        }
    }

    /// <summary>
    /// Moves only if something is selected and its left neighbour exists and is interactable, so a
    /// disabled neighbour blocks the move instead of being skipped over. The selected object is
    /// expected to carry an InputField, and the other three directions follow this same pattern.
    /// </summary>
    void NavigateToLeft(GameObject navigateFrom)
    {
        if (navigateFrom!=null && navigateFrom.GetComponent<InputField>().FindSelectableOnLeft() != null && navigateFrom.GetComponent<InputField>().FindSelectableOnLeft().interactable == true)
        {
            DerbyMainScript.eventSystem.SetSelectedGameObject(navigateFrom.GetComponent<InputField>().FindSelectableOnLeft().gameObject);
        }
    }
    void NavigateToRight(GameObject navigateFrom)
    {
        if(navigateFrom!=null && navigateFrom.GetComponent<InputField>().FindSelectableOnRight()!=null && navigateFrom.GetComponent<InputField>().FindSelectableOnRight().interactable==true)
        {
            DerbyMainScript.eventSystem.SetSelectedGameObject(navigateFrom.GetComponent<InputField>().FindSelectableOnRight().gameObject);
        }
    }
    void NavigateToUp(GameObject navigateFrom)
    {
        if (navigateFrom != null && navigateFrom.GetComponent<InputField>().FindSelectableOnUp() != null && navigateFrom.GetComponent<InputField>().FindSelectableOnUp().interactable == true)
        {
            DerbyMainScript.eventSystem.SetSelectedGameObject(navigateFrom.GetComponent<InputField>().FindSelectableOnUp().gameObject);
        }
    }
    void NavigateToDown(GameObject navigateFrom)
    {
        if (navigateFrom != null && navigateFrom.GetComponent<InputField>().FindSelectableOnDown() != null && navigateFrom.GetComponent<InputField>().FindSelectableOnDown().interactable == true)
        {
            DerbyMainScript.eventSystem.SetSelectedGameObject(navigateFrom.GetComponent<InputField>().FindSelectableOnDown().gameObject);
        }
    }
}
