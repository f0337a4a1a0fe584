/*
 * Toggles a zoom state for the number table: each method sets Zoom, plays the matching animator
 * state, and swaps the pressed and released colours, taken from DoubleMainSCript's shared
 * instance, between the ZoomOn and ZoomOff buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberTableZoom : MonoBehaviour {
    public bool Zoom;
    public Animator TableAnim;
    public static NumberTableZoom ObjnumberTableZoom;

    /// <summary>
    /// Publishes this component as ObjnumberTableZoom so other scripts can reach it.
    /// </summary>
    private void Awake() {
        ObjnumberTableZoom = this;
    }

    public void Update() {
    }

    public void ZoomTrue() {
        Zoom = true;
        GameObject.Find("ZoomOn").GetComponent<Image>().color = DoubleMainSCript.objDoubleMainSCript.ReleasebtnColor;
        GameObject.Find("ZoomOff").GetComponent<Image>().color = DoubleMainSCript.objDoubleMainSCript.PressedbtnColor;
        TableAnim.Play("ZoomON");
    }

    public void ZoomFalse() {
        Zoom = false;
        GameObject.Find("ZoomOn").GetComponent<Image>().color = DoubleMainSCript.objDoubleMainSCript.PressedbtnColor;
        GameObject.Find("ZoomOff").GetComponent<Image>().color = DoubleMainSCript.objDoubleMainSCript.ReleasebtnColor;
        TableAnim.Play("ZoomOff");
    }
}
