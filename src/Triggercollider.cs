/*
 * When another 2D collider enters this trigger, turns on the AudioSource of a fixed child in
 * MatkaMainScript's win-result canvas. It then plays this object's own clip if one is assigned.
 */
using UnityEngine;

public class Triggercollider : MonoBehaviour
{
    #region Public_Variables
    public AudioSource audio;
    public static Triggercollider m_triggercolliderobj;
    #endregion

    #region Private_Variables
    BoxCollider2D Box;
    Rigidbody2D Rb;
    #endregion

    #region In_Built_Function
    /// <summary>
    /// Static handle to the most recently awakened instance.
    /// </summary>
    void Awake() { m_triggercolliderobj = this; }

    void Start()
    {
        Box = GetComponent<BoxCollider2D>();
        Rb = GetComponent<Rigidbody2D>();
    }

    void OnTriggerEnter2D(Collider2D Col)
    {
        // The path follows the first child at each of eight levels below the canvas's first child.
        // Reordering that hierarchy points it at another object or throws.
        if (!(MatkaMainScript.mainScript.m_WinResultCanvas.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<AudioSource>()).enabled)
        {
            (MatkaMainScript.mainScript.m_WinResultCanvas.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<AudioSource>()).enabled = true;
        }
        if (audio != null)
        {
            audio.PlayOneShot(audio.clip);
        }
    }

    void Update()
    {
    }
    #endregion
}
