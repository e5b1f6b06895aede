using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message box that MessageBox shows: it holds the message text and closes itself after one
/// second, on a click (CloseButtonClick) or on Escape.
/// </summary>
public class MsgBoxScript : MonoBehaviour
{
    public Text messageText;

    void OnEnable()
    {
        StartCoroutine(CloseMessageBox());
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseButtonClick();
        }
    }

    public void CloseButtonClick()
    {
        Destroy(gameObject);
    }

    IEnumerator CloseMessageBox()
    {
        yield return new WaitForSeconds(1f);
        CloseButtonClick();
    }
}
