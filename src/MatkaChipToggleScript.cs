/*
 * Maps a pressed chip toggle to a chip value and plays a sound on hover. On pointer down, if the
 * attached Toggle is interactable, the GameObject's name picks the value written to the shared
 * static MatkaMainScript.ChipSelected, which is where other code reads the current chip from.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MatkaChipToggleScript : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
    public AudioSource chipAudio;
    public void OnPointerDown(PointerEventData eventData)
    {
        // Requires a Toggle component on the same GameObject; a non-interactable toggle leaves the
        // previous chip selection unchanged.
        if (GetComponent<Toggle>().interactable)
        {
            // The name must match exactly; for example an object named Toggle3 selects 10, and any
            // unlisted name changes nothing.
            switch (gameObject.name)
            {
                case "Toggle0":
                    {
                        MatkaMainScript.ChipSelected = 1;
                    }
                    break;
                case "Toggle1":
                    {
                        MatkaMainScript.ChipSelected = 2;
                    }
                    break;
                case "Toggle2":
                    {
                        MatkaMainScript.ChipSelected = 5;
                    }
                    break;
                case "Toggle3":
                    {
                        MatkaMainScript.ChipSelected = 10;
                    }
                    break;
                case "Toggle4":
                    {
                        MatkaMainScript.ChipSelected = 20;
                    }
                    break;
                case "Toggle5":
                    {
                        MatkaMainScript.ChipSelected = 30;
                    }
                    break;
                case "Toggle6":
                    {
                        MatkaMainScript.ChipSelected = 40;
                    }
                    break;
                case "Toggle7":
                    {
                        MatkaMainScript.ChipSelected = 50;
                    }
                    break;
                case "Toggle8":
                    {
                        MatkaMainScript.ChipSelected = 75;
                    }
                    break;
            }
        }

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Plays on every hover, whether or not the toggle is interactable.
        chipAudio.Play();
    }
}
