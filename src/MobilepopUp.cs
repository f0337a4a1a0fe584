/*
 * Stores itself in a static field at Start; MsgPopup activates the assigned popup object.
 */
using UnityEngine;

public class MobilepopUp : MonoBehaviour
{
    public static MobilepopUp MessageBoxIObj1;
    public GameObject popup;

    private void Start()
    {
        MessageBoxIObj1 = this;
    }

    public void MsgPopup()
    {
        popup.SetActive(true);
    }
}
