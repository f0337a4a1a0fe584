/*
 * Destroys the object it sits on when CloseButtonClick is invoked, such as from a button.
 */
using UnityEngine;

public class KERHistoryDetailsClose : MonoBehaviour {
    public void CloseButtonClick() {
        Destroy(gameObject);
    }
}
