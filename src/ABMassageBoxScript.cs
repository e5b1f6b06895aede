/*
 * Shows a message and destroys its own object two seconds after it is enabled, or at once when
 * ButtonClick is called.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Kimaya;

    /// <summary>
    /// Message box that closes itself after two seconds.
    /// </summary>
    public class ABMassageBoxScript : MonoBehaviour
    {
        public Text massage;

    private void OnEnable()
    {
        StartCoroutine("CloseMessageBox");
    }
    IEnumerator CloseMessageBox()
    {
        yield return new WaitForSeconds(2);
        Destroy(gameObject);
    }

    public void ButtonClick()
    {
        Destroy(gameObject);
    }
}
