/*
 * Shows a single message box prefab with the given text, reusing an existing clone found by name.
 * Start must run first to set the static source of the prefab.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour
{
    public GameObject messageBox;
    private static MessageBox MessageBoxIObj;
    public static GameObject instance;

    private void Start()
    {
        MessageBoxIObj = this;
    }

    public static void Show(string message)
    {
        if (GameObject.Find("MsgBox(Clone)") == null)
        {
            instance = Instantiate(MessageBoxIObj.messageBox);
        }
        instance.GetComponent<MsgBoxScript>().messageText.text = message;
    }

    public static void ShowTransactionMsg(string message)
    {
        if (GameObject.Find("MsgBox(Clone)") == null)
        {
            instance = Instantiate(MessageBoxIObj.messageBox);
            // Only a newly created transaction box enables its first nested child.
            instance.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
        instance.GetComponent<MsgBoxScript>().messageText.text = message;
    }
}
