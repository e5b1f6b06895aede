/*
 * Closes a message box one second after it is enabled, when it is clicked, or when Escape is
 * pressed. The static field lets other code close the latest box without holding a reference.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ThreeDiceMsgBoxScript : MonoBehaviour
{
    public Text message;
    public static ThreeDiceMsgBoxScript msgBoxScript;

    #region INITIALIZATION
    void OnEnable()
    {
        // Starts the one-second timer each time the box is enabled. When it fires, the box is
        // destroyed only if an object named MsgBox(Clone) exists.
        StartCoroutine("CloseMessageBox");
    }

    void Start()
    {
        // Holds the most recently started box, so Escape and CloseButtonClick close that one.
        msgBoxScript = this;
        GetComponent<Button>().onClick.AddListener(() => { Destroy(gameObject); });
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CloseButtonClick();
        }
    }
    public static void CloseButtonClick()
    {
        if (msgBoxScript != null)
        {
            Destroy(msgBoxScript.gameObject);
        }
    }
    #endregion
    
    IEnumerator CloseMessageBox()
    {
        yield return new WaitForSeconds(1f);
        if (GameObject.Find("MsgBox(Clone)") != null)
        {
            Destroy(gameObject);
        }
    }

}
