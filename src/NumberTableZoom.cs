/*
 * Switches the number table between zoomed and normal views. Each switch sets Zoom, swaps the
 * pressed and released colours of the ZoomOn and ZoomOff buttons using DoubleMainSCript's colours,
 * and plays the matching TableAnim state.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberTableZoom : MonoBehaviour
{
    public bool Zoom = false;
    public Animator TableAnim;
    /// <summary>
    /// Set in Awake; when several instances exist, the one that wakes last is kept.
    /// </summary>
    public static NumberTableZoom ObjnumberTableZoom;
    private void Awake()
    {
        ObjnumberTableZoom = this;
    }

    public void Update()
    {
    }

    public void ZoomTrue()
    {
        Zoom = true;
        GameObject.Find("ZoomOn").GetComponent<Image>().color = DoubleMainSCript.objDoubleMainSCript.ReleasebtnColor;
        GameObject.Find("ZoomOff").GetComponent<Image>().color = DoubleMainSCript.objDoubleMainSCript.PressedbtnColor;
        TableAnim.Play("ZoomON");
    }
    public void ZoomFalse()
    {
        Zoom = false;
        GameObject.Find("ZoomOn").GetComponent<Image>().color = DoubleMainSCript.objDoubleMainSCript.PressedbtnColor;
        GameObject.Find("ZoomOff").GetComponent<Image>().color = DoubleMainSCript.objDoubleMainSCript.ReleasebtnColor;
        TableAnim.Play("ZoomOff");
    }
}
