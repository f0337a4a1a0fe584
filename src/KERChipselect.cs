/*
 * Sets the shared selected chip value when a chip button is pressed with the left button, reading
 * the value from the button's object name; KERBetClick then adds or removes stake in steps of that
 * value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class KERChipselect : MonoBehaviour, IPointerDownHandler {

    public void OnPointerDown(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            // A name not listed here, such as "Chip20", leaves the previous selection in place.
            switch (gameObject.name) {
                case "Chip1":
                    KERMainScript.chipSelected = 1;
                    break;

                case "Chip2":
                    KERMainScript.chipSelected = 2;
                    break;

                case "Chip5":
                    KERMainScript.chipSelected = 5;
                    break;

                case "Chip10":
                    KERMainScript.chipSelected = 10;
                    break;

                case "Chip50":
                    KERMainScript.chipSelected = 50;
                    break;

                case "Chip100":
                    KERMainScript.chipSelected = 100;
                    break;

                case "Chip500":
                    KERMainScript.chipSelected = 500;
                    break;

                case "Chip1k":
                    KERMainScript.chipSelected = 1000;
                    break;

                case "Chip3k":
                    KERMainScript.chipSelected = 3000;
                    break;
            }
        }
    }
}
