using UnityEngine;

/// <summary>
/// State of the auto-spin run of a table: flag while auto play is on, loop while a round waits
/// for its result, spin the rounds left, window the auto-spin panel.
/// </summary>
public class AutoSpinControler : MonoBehaviour
{
    public static AutoSpinControler thisObj;
    public bool flag;
    public bool loop;
    public int spin;
    public GameObject window;

    void Awake()
    {
        thisObj = this;
    }
}
