/*
 * Treats children 1 to 3 as tabs: each Toggle that is on shows its own child 1 panel. Enabling the
 * panel selects tab 1, and disabling it turns all three off. ChangePanel ignores its number
 * argument and only matches each panel to its toggle state, so the toggle must already be set when
 * it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class KERRulePanel : MonoBehaviour
{

    private void OnEnable()
    {
        transform.GetChild(1).GetComponent<Toggle>().isOn = true;
        ChangePanel(1);
    }

    private void OnDisable()
    {
        for (int i = 1; i < 4; i++)
        {
            transform.GetChild(i).GetComponent<Toggle>().isOn = false;
            transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
        }
    }

    public void ChangePanel(int number)
    {
        for (int i = 1; i < 4; i++)
        {
            if (transform.GetChild(i).GetComponent<Toggle>().isOn)
            {
                transform.GetChild(i).GetComponent<Toggle>().isOn = true;
                transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).GetComponent<Toggle>().isOn = false;
                transform.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
        }
    }
}
