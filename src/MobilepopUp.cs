/*
 * Registers itself in a static field at Start, opens a fixed web address, and activates the
 * assigned popup, logging it first.
 */
using UnityEngine;

public class MobilepopUp : MonoBehaviour
{
    public static MobilepopUp MessageBoxIObj1 = null;
    public Transform m_mobilePopUp;

    void Start()
    {

        MessageBoxIObj1 = this;
    }
    public void OpenUrl()
    {
        Application.OpenURL("https://www.lottery-portal.example/");
    }
    public void MsgPopup()
    {
        print(m_mobilePopUp);
        m_mobilePopUp.gameObject.SetActive(true);
    }
}
