/*
 * Closes this result popup by destroying it, or quits the application.
 */
using UnityEngine;

public class KenoResultScript : MonoBehaviour
{

    public void CloseButtonClick()
    {
        Destroy(gameObject);
    }

    public void CloseAndQuit()
    {
        Application.Quit();
    }

}
