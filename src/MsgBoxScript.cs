/*
 * Message box whose Close destroys the whole game object holding it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgBoxScript : MonoBehaviour
{
    public Text messageText;

    public void Close()
    {
        Destroy(gameObject);
    }
}
